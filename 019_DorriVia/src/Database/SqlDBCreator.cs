using Sage;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using DorriVia.Resources;
using Sage.Database.SqlClient;

namespace DorriVia.Database
{
    /// <summary>
    /// New databases are first built from a baseline script and then upgraded. Owner and
    /// permissions are copied from the related estimate database.
    /// </summary>
    internal static class SqlDBCreator
    {
        /// <summary>
        /// This prefix both names temp import databases and is how GetIsTempImportEstimateDBName
        /// recognizes them. Databases made under a different prefix are not recognized.
        /// </summary>
        private const string TempImportEstimateDBNamePrefix = "0B9BA1EAB96F41BA886AD36E9EB98FEB_TempImportEstimate_";
        private const string UpgradingDBForCreateFunctionName = "[dbo].[est_UpgradingDBForCreate]";

        public static DBVersion LowestSupportedBaselineVersion => new DBVersion(11, 0, 0, 2.0E-5);

        /// <summary>
        /// Only the Estimate kind has this second baseline; every other kind starts from
        /// LowestSupportedBaselineVersion.
        /// </summary>
        private static DBVersion EstimateDBBaseline2Version => new DBVersion(26, 1, 0, 2.7E-4);

        public static DBVersion GetBaselineVersion(EstimatingDBKind databaseKind)
        {
            if (databaseKind == EstimatingDBKind.Estimate)
            {
                return EstimateDBBaseline2Version;
            }

            return LowestSupportedBaselineVersion;
        }

        /// <summary>
        /// A null version counts as the newest, so it always selects the second baseline.
        /// </summary>
        public static bool UseSecondEstimateBaselineDB(DBVersion version)
        {
            return version == null || version >= EstimateDBBaseline2Version;
        }

        /// <summary>
        /// Passing a null version means the database is built and upgraded to the current target.
        /// </summary>
        public static void CreateDatabase(InstanceConnectionInfo instanceConnectionInfo, string databaseName, EstimatingDBKind databaseType, string estimateDBName)
        {
            CreateDatabase(instanceConnectionInfo, databaseName, databaseType, estimateDBName, null);
        }

        /// <summary>
        /// The database is passed as its own estimate database, so its owner GUID is read from
        /// itself. PropagateSecurity then does nothing, because the kind is Estimate.
        /// </summary>
        public static string CreateTempImportEstimateDB(InstanceConnectionInfo instanceConnectionInfo, DBVersion databaseVersion)
        {
            // The name uses local time down to ten-thousandths of a second, in 12-hour form with
            // AM/PM. The invariant culture keeps the digits and designators the same on any
            // machine.
            string databaseName = TempImportEstimateDBNamePrefix +
                DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_ffff_tt", CultureInfo.InvariantCulture);

            SqlDBCreator.CreateDatabase(instanceConnectionInfo, databaseName, EstimatingDBKind.Estimate, databaseName, databaseVersion);

            return databaseName;
        }

        public static bool GetIsTempImportEstimateDBName(string databaseName)
        {
            // A null name counts as empty and returns false. The prefix match is ordinal and
            // case-sensitive.
            return (databaseName ?? string.Empty).StartsWith(TempImportEstimateDBNamePrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Creates the Report Design database for the given user account and database name. Will use the
        /// existing database if it already exists.
        /// </summary>
        /// <param name="instanceConnectionInfo">The SQL Server instance.</param>
        /// <param name="estimateDatabaseName">The estimate database to have the report design database associated with.</param>
        /// <param name="userName">The user name to have the report design database associated with.</param>
        /// <returns>The report design database name.</returns>
        public static string CreateReportDesignDatabase(
            InstanceConnectionInfo instanceConnectionInfo,
            string estimateDatabaseName,
            string userName)
        {
            if (instanceConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(instanceConnectionInfo));
            }

            // A null userName throws here, before any connection is opened.
            string reportDesignDatabaseName = GetReportDesignDatabaseName(estimateDatabaseName, userName);
            using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
            using (SqlCommand command = instanceConnectionInfo.CreateCommand(sqlConnection))
            {
                // Names are compared after UPPER, so an existing database whose name differs only
                // in case is reused. The generated name is itself upper-cased on the user part.
                command.CommandText = "select COUNT(*) from sys.databases where UPPER(name) = UPPER(@dbName)";
                command.Parameters.AddWithValue("@dbName", reportDesignDatabaseName);
                // The database is reused only when exactly one match is found. An existing
                // database returns here, so the user and role grants below are not applied again.
                if ((int)command.ExecuteScalar() == 1)
                {
                    return reportDesignDatabaseName;
                }
            }

            // Passing the estimate database name makes the new database take that database's
            // owner.
            CreateDatabase(instanceConnectionInfo, reportDesignDatabaseName, EstimatingDBKind.ReportDesign, estimateDatabaseName);
            using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
            {
                sqlConnection.ChangeDatabase(reportDesignDatabaseName);
                using (SqlCommand command = instanceConnectionInfo.CreateCommand(sqlConnection))
                {
                    command.CommandTimeout = 0;
                    // CREATE USER cannot take its names as parameters, so the name is
                    // bracket-quoted with each ] doubled.
                    command.CommandText = string.Format(
                        CultureInfo.CurrentCulture,
                        "CREATE USER [{0}] FOR LOGIN [{0}]",
                        userName.Replace("]", "]]"));
                    command.ExecuteNonQuery();

                    // The same command object is reused. Parameters are added only after the
                    // CREATE USER text has run, so they never attach to it.
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "sp_addrolemember";
                    command.Parameters.AddWithValue("rolename", "db_datareader");
                    command.Parameters.AddWithValue("membername", userName);
                    command.ExecuteNonQuery();

                    // Only the role value changes; membername stays the same, giving the user read
                    // access and then write access.
                    command.Parameters["rolename"].Value = "db_datawriter";
                    command.ExecuteNonQuery();
                }
            }

            return reportDesignDatabaseName;
        }

        /// <summary>
        /// Deletes all of the exported estimates for the given user.
        /// </summary>
        /// <param name="estimateDBConnectionInfo">The connection info containing the estimate database information.</param>
        /// <param name="userName">The user name to have the report design database associated with.</param>
        public static void DeleteAllReportDesignEstimates(
            EstimateDBConnectionInfo estimateDBConnectionInfo,
            string userName)
        {
            if (estimateDBConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(estimateDBConnectionInfo));
            }

            string reportDesignDatabaseName = GetReportDesignDatabaseName(estimateDBConnectionInfo.Name, userName);
            using (SqlConnection connection = estimateDBConnectionInfo.CreateOpenConnection())
            using (SqlCommand command = estimateDBConnectionInfo.CreateCommand(connection))
            {
                // The procedure runs in the estimate database and receives the report design
                // database name as a parameter.
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 0;
                command.CommandText = "[ReportStaging].[ReportDesign_DeleteAllEstimates]";
                command.Parameters.AddWithValue("@ReportDesignDatabaseName", reportDesignDatabaseName);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops the Report Design database for the given user account and database name.
        /// </summary>
        /// <param name="estimateDBConnectionInfo">The connection info containing the estimate database information.</param>
        /// <param name="userName">The user name to have the report design database associated with.</param>
        public static void DropReportDesignDatabase(
            EstimateDBConnectionInfo estimateDBConnectionInfo,
            string userName)
        {
            // This connects at instance level, not to the estimate database, because SQL Server
            // cannot drop a database that the connection is using.
            string reportDesignDatabaseName = GetReportDesignDatabaseName(estimateDBConnectionInfo.Name, userName);
            using (SqlConnection connection = estimateDBConnectionInfo.InstanceConnectionInfo.CreateOpenConnection())
            {
                // A missing database is a no-op.
                if (SqlCommands.DoesDatabaseExist(connection, reportDesignDatabaseName))
                {
                    SqlCommands.DropDatabase(connection, reportDesignDatabaseName);
                }
            }
        }

        /// <summary>
        /// Creates a database using the baseline version script.
        /// </summary>
        /// <param name="instanceConnectionInfo">The SQL Server instance.</param>
        /// <param name="databaseName">The database to create.</param>
        /// <param name="databaseType">The type of database.</param>
        /// <param name="databaseVersion">The database version.</param>
        public static void CreateBaselineDatabase(
            InstanceConnectionInfo instanceConnectionInfo,
            string databaseName,
            EstimatingDBKind databaseType,
            DBVersion databaseVersion)
        {
            using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
            {
                // get the size of the DB files based on the model database
                Tuple<int, int> dataAndLogSize = GetCreateDBDataAndLogSizes(instanceConnectionInfo);

                SqlFileLocationInfo fileLocationInfo = SqlCommands.GetDefaultFileLocations(sqlConnection);
                Dictionary<string, string> tokenReplacements = new Dictionary<string, string>
                {
                    { "$(DatabaseName)", databaseName }
                };
                // A new GUID on each call gives every database built from the same script its own
                // value.
                tokenReplacements.Add("$(DatabaseGuid)", Guid.NewGuid().ToString());
                tokenReplacements.Add("$(DefaultDataPath)", fileLocationInfo.Data);
                tokenReplacements.Add("$(DefaultLogPath)", fileLocationInfo.Log);
                tokenReplacements.Add("$(DefaultDataSizeKB)", dataAndLogSize.Item1.ToString());
                tokenReplacements.Add("$(DefaultLogSizeKB)", dataAndLogSize.Item2.ToString());

                // GetCreateDBScript rewrites "$(DatabaseName).mdf" and "$(DatabaseName)_log.ldf".
                // It must run before the tokens below are replaced, or those patterns no longer
                // match.
                string createDBScript = GetCreateDBScript(fileLocationInfo, databaseType, databaseName, databaseVersion);
                foreach (KeyValuePair<string, string> tokenReplacement in tokenReplacements)
                {
                    createDBScript = createDBScript.Replace(tokenReplacement.Key, tokenReplacement.Value);
                }

                // Statements run one at a time on the instance connection. CommandTimeout 0 means
                // no time limit.
                List<string> createDBSqlStatements = SqlDBUpgrader.GetSqlStatements(createDBScript);
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    command.CommandTimeout = 0;
                    foreach (string createDBSqlStatement in createDBSqlStatements)
                    {
                        command.CommandText = createDBSqlStatement;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Generates the report design database name.
        /// </summary>
        /// <param name="estimateDBName">The estimate database to have the report database associated with.</param>
        /// <param name="userName">The user name to be associated with the database.</param>
        /// <returns>The report design database name.</returns>
        /// <remarks>
        /// This method must stay consistent with
        /// EstimateDBConnectionInfo.GetReportDesignDatabaseName(). There shouldn't be a
        /// clear reason to change this, but there have been issues wrt the database being
        /// per case-insensitive.
        /// </remarks>
        public static string GetReportDesignDatabaseName(string estimateDBName, string userName)
        {
            // Only userName is checked. A null estimateDBName formats as empty text.
            if (userName == null)
            {
                throw new ArgumentNullException(nameof(userName));
            }

            // In case a user has that normal Windows leading \\ domain prefix, replace it with _.
            userName = StringHelper.Replace(userName, @"\", "_").ToUpper(CultureInfo.CurrentCulture);
            return string.Format(CultureInfo.CurrentCulture, "{0}_ReportDesign_{1}", estimateDBName, userName);
        }

        /// <summary>
        /// Creates a database for the folder name and database type
        /// </summary>
        internal static void CreateDatabase(InstanceConnectionInfo instanceConnectionInfo,
                                           string databaseName,
                                           EstimatingDBKind databaseType,
                                           string estimateDBName,
                                           DBVersion databaseVersion)
        {
            // The order matters. Create the baseline, add the upgrading marker, upgrade, set
            // security, owner and permissions, then remove the marker.
            CreateBaselineDatabase(instanceConnectionInfo, databaseName, databaseType, databaseVersion);

            // Mark the database as being upgraded so all security policies are not enforced.
            CreateUpgradingDBForCreateFunction(instanceConnectionInfo, databaseName);

            // The upgrade runs while the marker function exists.
            SqlDBUpgrader.Upgrade(instanceConnectionInfo, databaseName, databaseVersion);

            // Row-level security is enabled only for kinds and versions that support it, and only
            // if it is not already on.
            if (SqlUtilities.IsRowLevelSecuritySupported(databaseType, databaseVersion))
            {
                // For new databases, set RLS by default, but make sure for safety's sake.
                using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
                {
                    sqlConnection.ChangeDatabase(databaseName);
                    if (!SqlUtilities.IsSecurityEnabled(sqlConnection))
                    {
                        SqlUtilities.EnableSecurity(sqlConnection);
                    }
                }
            }

            // Owner and permissions are set only when there is an estimate database to copy them
            // from. A null or empty name skips both.
            if (!string.IsNullOrEmpty(estimateDBName))
            {
                // A null version counts as current and passes this check.
                if (databaseVersion == null || databaseVersion >= new DBVersion(12, 1, 0, 0.0001))
                {
                    // The GUID comes from the estimate database and is applied as the new
                    // database's owner.
                    Guid estimateDBOwnerId = SqlUtilities.GetDatabaseGuid(new EstimateDBConnectionInfo(instanceConnectionInfo, estimateDBName));
                    using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
                    {
                        sqlConnection.ChangeDatabase(databaseName);
                        SqlUtilities.SetDatabaseOwner(sqlConnection, estimateDBOwnerId);
                    }

                    PropagateSecurity(instanceConnectionInfo, databaseName, databaseType, estimateDBName);
                }
            }

            // This is reached only when every step above succeeds. After a failure the function
            // stays, and CreateUpgradingDBForCreateFunction drops it on the next create.
            DeleteUpgradingDBForCreateFunction(instanceConnectionInfo, databaseName);

            // Clears every pool in the process, including connections opened to the new database
            // above.
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Returns the data and log sizes in KB, each passed through GetDBSize.
        /// </summary>
        private static Tuple<int, int> GetCreateDBDataAndLogSizes(InstanceConnectionInfo instanceConnectionInfo)
        {
            using (SqlConnection connection = instanceConnectionInfo.CreateOpenConnection())
            {
                using (SqlCommand command = instanceConnectionInfo.CreateCommand(connection))
                {
                    // size is in 8-KB pages, so multiplying by 8 gives KB. Types 0 and 2 count as
                    // data and type 1 as log. ISNULL turns a missing type into 0.
                    command.CommandText =
                    @"
SELECT 
    ISNULL(SUM(CASE WHEN [type] = 0 OR [type] = 2 THEN [size] END) * 8, 0),
    ISNULL(SUM(CASE WHEN [type] = 1 THEN [size] END) * 8, 0)
FROM
    [sys].[master_files] WITH(NOWAIT)
WHERE
    [database_id] = DB_ID(N'model');";

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            int dataSize = GetDBSize(reader.GetInt32(0));
                            int logSize = GetDBSize(reader.GetInt32(1));
                            return Tuple.Create(dataSize, logSize);
                        }
                        else
                        {
                            // should never happen, return the minimal data and log size
                            return Tuple.Create(0, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: 8192 KB gives 1 + 8 = 9 MB, which is 9216 KB. That is not above 10240, so the
        /// result is 10240. 20480 KB gives 21 MB, which is 21504 KB, so the result is 31744.
        /// </summary>
        private static int GetDBSize(int candidateSize)
        {
            // Rounds to the nearest MB, with a half rounding up, then adds 1 MB. For example, 1536
            // KB becomes 2 MB and then 3 MB.
            int sizeInMb = 1 + (int)Math.Round((double)candidateSize / 1024, MidpointRounding.AwayFromZero);
            int candidateSizeInKb = sizeInMb * 1024;

            // make at least 10MB or candidate + 10MB
            if (candidateSizeInKb > 10 * 1024)
            {
                return candidateSizeInKb + 10 * 1024;
            }
            
            return 10 * 1024;
        }

        /// <summary>
        /// Each call opens its own connection and switches it to databaseName.
        /// </summary>
        private static void ExecuteNonQueryCommand(InstanceConnectionInfo connectionInfo, string databaseName, string commandText)
        {
            using (SqlConnection sqlConnection = connectionInfo.CreateOpenConnection())
            {
                sqlConnection.ChangeDatabase(databaseName);
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    command.CommandText = commandText;
                    command.ExecuteNonQuery();
                }
            }
        }

        private static string GetCreateDBScript(SqlFileLocationInfo fileLocationInfo, EstimatingDBKind databaseType, string databaseName, DBVersion databaseVersion)
        {
            string scriptText;
            switch (databaseType)
            {
                case EstimatingDBKind.AddressBook:
                    scriptText = AddressBookDBCreationScript;
                    break;
                case EstimatingDBKind.Estimate:
                    // A null or newer version uses the second Estimate baseline; an older one uses
                    // the first.
                    scriptText = UseSecondEstimateBaselineDB(databaseVersion) ? EstimateDB2CreationScript : EstimateDB1CreationScript;
                    break;
                case EstimatingDBKind.Standard:
                    scriptText = StandardDBCreationScript;
                    break;
                case EstimatingDBKind.ReportDesign:
                    scriptText = ReportDesignDBCreationScript;
                    break;
                case EstimatingDBKind.ExternalReport:
                    scriptText = ExternalReportDBCreationScript;
                    break;
                default:
                    throw CreateUnknownDatabaseTypeException(databaseType);
            }


            // However, for reorg purposes, we want to control naming the database files was well, since otherwise
            // if we can't open them as unique files for create a new database, we'll not be able to reorg that database.
            // If the file paths exceed 256 we also run into issues, so test to make sure the overall paths are 
            // within SQL's limits.
            string logRandomFileName = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
            // The "N" format is 32 hex digits with no hyphens. Data and log files share the same
            // suffix.
            string newDataFilePath = fileLocationInfo.Data + @"\" + databaseName + "_" + logRandomFileName + ".mdf";
            string newLogFilePath = fileLocationInfo.Log + @"\" + databaseName + "_" + logRandomFileName + "_log.ldf";
            // If either path would reach MaxPath, the script is returned unchanged and the files
            // keep the names written in it.
            if (newDataFilePath.Length < Sage.IO.PathUtils.MaxPath &&
                newLogFilePath.Length < Sage.IO.PathUtils.MaxPath)
            {
                // The two patterns do not overlap, so the order of the nested replacements does
                // not change the result.
                return StringHelper.Replace(
                    StringHelper.Replace(
                        scriptText, "$(DatabaseName).mdf", "$(DatabaseName)_" + logRandomFileName + ".mdf"),
                        "$(DatabaseName)_log.ldf", "$(DatabaseName)_" + logRandomFileName + "_log.ldf");            
            }
            else
            {
                return scriptText;
            }
        }

        private static string ReadCreateDBScript(EstimatingDBKind databaseType)
        {
            return ReadCreateDBScript(databaseType, null);
        }

        private static string ReadCreateDBScript(EstimatingDBKind databaseType, DBVersion databaseVersion)
        {
            switch (databaseType)
            {
                case EstimatingDBKind.AddressBook:
                    return CreateDatabaseSqlScripts.ReadAddressBookDBScript();
                case EstimatingDBKind.Estimate:
                    // For Estimate, a null version reads the script that goes with the second
                    // baseline field below.
                    return CreateDatabaseSqlScripts.ReadEstimateDBScript(databaseVersion);
                case EstimatingDBKind.Standard:
                    return CreateDatabaseSqlScripts.ReadStandardDBScript();
                case EstimatingDBKind.ReportDesign:
                    return CreateDatabaseSqlScripts.ReadReportDesignDBScript();
                case EstimatingDBKind.ExternalReport:
                    return CreateDatabaseSqlScripts.ReadExternalReportDBScript();
                default:
                    throw CreateUnknownDatabaseTypeException(databaseType);
            }
        }

        private static Exception CreateUnknownDatabaseTypeException(EstimatingDBKind databaseType)
        {
            string exceptionMessage = DatabaseStrings.UnknownDatabaseTypeExceptionMsg;
            return new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, exceptionMessage, databaseType), "databaseType");
        }

        /// <summary>
        /// Only AddressBook and Standard databases receive permissions. They are pushed from a
        /// connection to the estimate database.
        /// </summary>
        private static void PropagateSecurity(InstanceConnectionInfo instanceConnectionInfo, string databaseName, EstimatingDBKind databaseType, string estimateDBName)
        {
            if (string.IsNullOrEmpty(estimateDBName))
            {
                return;
            }

            bool isAddressBookDB = (databaseType == EstimatingDBKind.AddressBook);
            bool isStandardDB = (databaseType == EstimatingDBKind.Standard);
            if (!isAddressBookDB && !isStandardDB)
            {
                return;
            }

            using (SqlConnection sqlConnection = instanceConnectionInfo.CreateOpenConnection())
            {
                sqlConnection.ChangeDatabase(estimateDBName);
                if (isAddressBookDB)
                {
                    SqlUtilities.PropagateAddressBookDBOnlyPermissions(sqlConnection, databaseName);
                }
                else
                {
                    SqlUtilities.PropagateStandardDBOnlyPermissions(sqlConnection, databaseName);
                }
            }
        }

        /// <summary>
        /// Creates a function that triggers upgrading mode for a database.
        /// </summary>
        /// <param name="instanceConnectionInfo">Connection info to the DB.</param>
        /// <param name="databaseName">The database name.</param>
        private static void CreateUpgradingDBForCreateFunction(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
        {
            // In the case of database failures, it is possible that the function was not deleted
            // and the function already exists from a prior failure
            DeleteUpgradingDBForCreateFunction(instanceConnectionInfo, databaseName);

            // The name comes from UpgradingDBForCreateFunctionName, so
            // DeleteUpgradingDBForCreateFunction drops the same object.
            string commandText = string.Format(CultureInfo.InvariantCulture, "CREATE FUNCTION {0}() RETURNS sysname AS BEGIN RETURN 1; END", UpgradingDBForCreateFunctionName);
            ExecuteNonQueryCommand(instanceConnectionInfo, databaseName, commandText);
        }

        /// <summary>
        /// Deletes a function that triggers upgrading mode for a database.
        /// </summary>
        /// <param name="instanceConnectionInfo">Connection info to the DB.</param>
        /// <param name="databaseName">The database name.</param>
        private static void DeleteUpgradingDBForCreateFunction(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
        {
            // Raises no error when the function is absent, so this can run both before create and
            // after upgrade.
            string commandText = string.Format(CultureInfo.InvariantCulture, "IF (OBJECT_ID(N'{0}') IS NOT NULL) DROP FUNCTION {0};", UpgradingDBForCreateFunctionName);
            ExecuteNonQueryCommand(instanceConnectionInfo, databaseName, commandText);
        }

        /// <summary>
        /// All scripts are read during type initialization, in textual order. A failure reading any
        /// one throws a TypeInitializationException on first use of SqlDBCreator.
        /// </summary>
        private static readonly string AddressBookDBCreationScript = ReadCreateDBScript(EstimatingDBKind.AddressBook);
        private static readonly string EstimateDB1CreationScript = ReadCreateDBScript(EstimatingDBKind.Estimate, LowestSupportedBaselineVersion);
        private static readonly string EstimateDB2CreationScript = ReadCreateDBScript(EstimatingDBKind.Estimate);
        private static readonly string StandardDBCreationScript = ReadCreateDBScript(EstimatingDBKind.Standard);
        private static readonly string ReportDesignDBCreationScript = ReadCreateDBScript(EstimatingDBKind.ReportDesign);
        private static readonly string ExternalReportDBCreationScript = ReadCreateDBScript(EstimatingDBKind.ExternalReport);
    }
}
