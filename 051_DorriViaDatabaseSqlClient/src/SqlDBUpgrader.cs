using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Sage.Database.SqlClient;
using DorriVia.Database.Resources;
using DorriVia.Diagnostics;
using Sage.Utilities;

namespace DorriVia.Database.SqlClient
{
  /// <summary>
  /// Upgrades an Estimating SQL database by running the scripts associated with each database type.
  /// </summary>
  public sealed class SqlDBUpgrader
  {
    /// <summary>
    /// Instantiates the SqlDBUpgrader class.
    /// </summary>
    /// <param name="server"> The server on which the database resides. </param>
    /// <param name="database"> The database to be upgraded. </param>
    /// <param name="type"> The type of database. </param>
    /// <param name="destinationVersion"> The version that the destination database should be upgraded to. If null, the database will be updated to the latest available version. </param>
    public SqlDBUpgrader(string server, string database, SqlDBType type, DBVersion destinationVersion)
        : this(server, database, type, destinationVersion, pooling: true)
    {
    }

    public SqlDBUpgrader(string server, string database, SqlDBType type, DBVersion destinationVersion, bool pooling)
    {
      Server = server;
      Database = database;
      this.type = type;
      DestinationVersion = destinationVersion;
      this.pooling = pooling;
    }

    /// <summary>
    /// Event that is raised during processing data.
    /// </summary>
    public event ProgressChangedEventHandler ProgressChanged;

    /// <summary>
    /// Gets the database to be upgraded.
    /// </summary>
    public string Database { get; }

    /// <summary>
    /// Gets the version that the upgrader should upgrade the database to.
    /// </summary>
    public DBVersion DestinationVersion { get; }

    /// <summary>
    /// Gets the server on which the upgraded database is located.
    /// </summary>
    public string Server { get; }

    /// <summary>
    /// If nonrelease versions of the database should be upgraded, this check is intended to be skipped.
    /// </summary>
    public bool SkipNonupgradableVersionCheck { get; set; }

    public static bool IsDBPackageSchemaVersionSupported(SqlDBType databaseType, DBVersion version)
    {
      if (version == null)
      {
        throw new ArgumentNullException("version");
      }

      DBVersion targetVersion = GetTargetVersion(databaseType);

      // Supported means from the baseline up to the highest non-final script version for this
      // type, both inclusive.
      return version >= BaselineVersion && version <= targetVersion;
    }

    /// <summary>
    /// Gets the oldest version that is still able to be upgraded.
    /// </summary>
    public static DBVersion BaselineVersion {
      get {
        // The fourth component is fractional. Databases older than this cannot be upgraded by
        // these scripts.
        return new DBVersion(11, 0, 0, 0.000020);
      }
    }

    /// <summary>
    /// Gets a value indicating what version the specified database type should always be upgraded to.
    /// </summary>
    /// <param name="type">The type of database.</param>
    /// <returns>Returns the database version.</returns>
    public static DBVersion GetTargetVersion(SqlDBType type)
    {
      DBVersion targetVersion;

      // Tips caches the highest script version per type, so the resource scan runs once per type
      // per process.
      lock (Tips)
      {
        if (Tips.TryGetValue(type, out targetVersion))
        {
          return targetVersion;
        }

        // If no numbered script exists for the type, the target stays 0.0.0.0.
        targetVersion = new DBVersion(0, 0, 0, 0);

        foreach (DBVersion version in GetSqlScript(type).Keys)
        {
          //The final script (major version int.MaxValue) is always run and is not a target version.
          if ((version.Major != int.MaxValue) && (version > targetVersion))
          {
            targetVersion = version;
          }
        }

        Tips.Add(type, targetVersion);
      }

      return targetVersion;
    }

    /// <summary>
    /// Gets the SQL scripts for the specified database type.
    /// </summary>
    /// <param name="type">The type of database.</param>
    /// <returns>Returns a collection of database versions and their script.</returns>
    /// <exception cref="FileLoadException">The script resource failed</exception>
    public static SortedDictionary<DBVersion, List<string>> GetSqlScript(SqlDBType type)
    {
      SortedDictionary<DBVersion, List<string>> databaseScripts;

      lock (ScriptCache)
      {
        if (ScriptCache.TryGetValue(type, out databaseScripts))
        {
          return databaseScripts;
        }

        databaseScripts = new SortedDictionary<DBVersion, List<string>>();

        // Get all of the embedded sql scripts related to this database.
        Assembly thisAssembly = Assembly.GetExecutingAssembly();
        string rootNamespace = thisAssembly.GetName().Name;

        foreach (string resourceName in thisAssembly.GetManifestResourceNames())
        {
          if (string.Equals(Path.GetExtension(resourceName), ".SQL", StringComparison.OrdinalIgnoreCase) &&
              resourceName.StartsWith(rootNamespace, StringComparison.OrdinalIgnoreCase))
          {
            // Strips the assembly name and its trailing dot, then the extension. A resource
            // "X.Scripts.Estimate.11.0.0.1.sql" in assembly "X" leaves
            // "Scripts.Estimate.11.0.0.1".
            string databaseVersion = Path.GetFileNameWithoutExtension(resourceName.Remove(0, rootNamespace.Length + 1));

            if (databaseVersion.StartsWith("Scripts.", StringComparison.OrdinalIgnoreCase))
            {
              // 8 is the length of "Scripts.", the folder prefix every upgrade script resource
              // carries.
              databaseVersion = databaseVersion.Remove(0, 8);

              string commonResourceName = "Common";

              string resourceDatabaseType = type.ToString();

              // Check to see which set of scripts to run. Also, get the common scripts.
              if (databaseVersion.StartsWith(resourceDatabaseType, StringComparison.OrdinalIgnoreCase) || databaseVersion.StartsWith(commonResourceName, StringComparison.OrdinalIgnoreCase))
              {
                if (databaseVersion.StartsWith(resourceDatabaseType, StringComparison.OrdinalIgnoreCase))
                {
                  databaseVersion = databaseVersion.Remove(0, resourceDatabaseType.Length + 1);
                }

                // A common script matches every database type, so its prefix is removed the same
                // way as a type prefix.
                if (databaseVersion.StartsWith(commonResourceName, StringComparison.OrdinalIgnoreCase))
                {
                  databaseVersion = databaseVersion.Remove(0, commonResourceName.Length + 1);
                }

                // A "ReportDesign" folder under the type or common folder is stripped too, so its
                // scripts key on version alone.
                if (databaseVersion.StartsWith("ReportDesign", StringComparison.OrdinalIgnoreCase))
                {
                  databaseVersion = databaseVersion.Remove(0, "ReportDesign".Length + 1);
                }

                using (Stream manifestResourceStream = thisAssembly.GetManifestResourceStream(resourceName))
                {
                  if (manifestResourceStream != null)
                  {
                    using (StreamReader reader = new StreamReader(manifestResourceStream))
                    {
                      DBVersion version;

                      // "Final" sorts last because its major version is int.MaxValue, and
                      // "Initial" sorts first as 0.0.0.0. Both are picked up on every run
                      // regardless of the current version.
                      if (databaseVersion == "Final")
                      {
                        version = new DBVersion(int.MaxValue, int.MaxValue, int.MaxValue, 0);
                      }
                      else if (databaseVersion == "Initial")
                      {
                        version = new DBVersion(0, 0, 0, 0);
                      }
                      else
                      {
                        version = new DBVersion(databaseVersion);
                      }

                      List<string> statementsList = GetSQLStatements(reader.ReadToEnd());

                      // Add throws on a duplicate key, so two resources that resolve to the same
                      // version fail the whole load and nothing is cached for this type.
                      databaseScripts.Add(version, statementsList);
                    }
                  }
                  else
                  {
                    // A listed resource that yields no stream aborts the load, and the partial
                    // dictionary is not cached.
                    throw new FileLoadException();
                  }
                }
              }
            }
          }
        }

        // The placeholders are replaced once, before the lists are cached; callers then only read
        // them.
        ReplacePasswords(databaseScripts.Values);

        // The cached dictionary and its lists are the same objects returned to every caller, so
        // statements changed later are seen everywhere.
        ScriptCache.Add(type, databaseScripts);
      }

      return databaseScripts;
    }

    public static void Upgrade(string serverInstance, string database)
    {
      Upgrade(serverInstance, database, pooling: true, skipNonupgradableVersionCheck: false);
    }

    public static void Upgrade(string serverInstance, string database, bool pooling, bool skipNonupgradableVersionCheck)
    {
      SqlDBType databaseType = SqlUtilities.GetDatabaseType(serverInstance, database, pooling);
      // A null destination means upgrade to the latest version available for the detected type.
      SqlDBUpgrader upgrader = new SqlDBUpgrader(serverInstance, database, databaseType, (DBVersion)null, pooling: pooling)
      {
        SkipNonupgradableVersionCheck = skipNonupgradableVersionCheck
      };
      upgrader.Upgrade();

      // Post-upgrade work runs only after the synchronous upgrade returns. It is skipped inside if
      // the version did not reach the current schema.
      PostUpgrade(serverInstance, database, pooling);
    }

    /// <summary>
    /// Executes the associated upgrade script(s) with a specific destination version. The default action.
    /// </summary>
    /// <param name="serverInstance"> The server instance that contains the database. </param>
    /// <param name="database"> The Estimating database to be upgraded. </param>
    /// <param name="destination"> The destination version for the database to be upgraded. </param>
    public static void Upgrade(string serverInstance, string database, DBVersion destination)
    {
      Upgrade(serverInstance, database, destination, false);
    }

    /// <summary>
    /// Executes the associated upgrade script(s) with a specific destination version. The default action.
    /// </summary>
    /// <param name="serverInstance"> The server instance that contains the database. </param>
    /// <param name="database"> The Estimating database to be upgraded. </param>
    /// <param name="destination"> The destination version for the database to be upgraded. </param>
    /// <param name="pooling"> Whether connection pooling is used. </param>
    public static void Upgrade(string serverInstance, string database, DBVersion destination, bool pooling)
    {
      SqlDBType databaseType = SqlUtilities.GetDatabaseType(serverInstance, database, pooling);
      SqlDBUpgrader upgrader = new SqlDBUpgrader(serverInstance, database, databaseType, destination, pooling);
      upgrader.Upgrade();

      PostUpgrade(serverInstance, database, pooling);
    }

    /// <summary>
    /// Opens a connection to the server and calls the appropriate post upgrade method.
    /// </summary>
    /// <param name="server">The server on which the database resides.</param>
    /// <param name="database">The name of the database being upgraded</param>
    /// <param name="pooling">Whether connection pooling is used.</param>
    public static void PostUpgrade(string server, string database, bool pooling)
    {
      using (SqlConnection connection = global::Sage.Database.SqlClient.SqlConnectionHelper.CreateOpenServerConnection(server, pooling))
      {
        PostUpgrade(connection, database);
      }
    }

    public static void PostUpgrade(SqlConnection connection, string database)
    {
      SqlDBType databaseType = SqlUtilities.GetDatabaseType(connection, database);

      if (databaseType == SqlDBType.Undefined)
      {
        throw new SqlDBNotSupportedException(string.Format(CultureInfo.CurrentCulture, Strings.DBTypeNotDetermined, database));
      }

      // Permissions are propagated only once the database is at the current schema version, so a
      // partial upgrade leaves them untouched.
      if (SqlUtilities.GetDatabaseVersion(connection, database) != SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(databaseType))
      {
        return;  // Because we did not reach the current version.
      }

      if (databaseType == SqlDBType.Estimate)
      {
        // PropagateDBPermissions works on the connection's current database, so the server-level
        // connection is first switched to the estimate.
        connection.ChangeDatabase(database);
        SqlUtilities.PropagateDBPermissions(connection);
      }
    }

    /// <summary>
    /// Is the thread running and/or stopping
    /// </summary>
    public bool IsThreadRunning()
    {
      // A thread that has not started, or is still stopping, counts as running. Only Stopped
      // counts as finished.
      return (thread != null) && (thread.ThreadState != System.Threading.ThreadState.Stopped);
    }

    /// <summary>
    /// Starts the thread to execute the run
    /// </summary>
    public void Start()
    {
      thread = new Thread(Upgrade);
      //Name the thread so when debugging it is obvious what is running.
      thread.Name = this.GetType().Name;
      thread.Start();
    }

    /// <summary>
    /// Stops the run thread and cancels processing
    /// </summary>
    public void Stop()
    {
      // Cancellation is cooperative. It is checked before each script and each statement, so a
      // statement already running still completes.
      stopRequested = true;
    }

    /// <summary>
    /// wait for thread to finish
    /// </summary>
    public void Wait()
    {
      thread?.Join();
    }

    #region Utility Methods

    /// <summary>
    /// Gets the sql statement from the script.
    /// </summary>
    /// <param name="script">The script to be broken up.</param>
    /// <returns>Returns the non-empty statements separated by GO.</returns>
    private static List<string> GetSQLStatements(string script)
    {
      List<string> statements = new List<string>();

      // Splits on GO as a whole word and ignores case. A "GO" inside a string literal or comment
      // also splits the script. Empty pieces between separators are dropped below.
      string[] sqlStatements = Regex.Split(script, @"\bGO\b", RegexOptions.IgnoreCase);

      foreach (string sqlStatement in sqlStatements)
      {
        if (!string.IsNullOrWhiteSpace(sqlStatement))
        {
          statements.Add(sqlStatement);
        }
      }

      return statements;
    }

    /// <summary>
    /// Scans the sql statement list, replacing the password placeholders with the decrypted login passwords.
    /// </summary>
    /// <param name="statementsList">The statements list.</param>
    private static void ReplacePasswords(IEnumerable<IList<string>> statementsList)
    {
      string sageDBInquiryPassword = DecryptionHelper.Decrypt(SageDBInquiryLoginInfo.Password);
      string dorriViaAutoEnrollerPassword = DecryptionHelper.Decrypt(DorriViaAutoEnrollerLoginInfo.Password);
      string dorriViaEventListenerPassword = DecryptionHelper.Decrypt(SageEventListenerLoginInfo.Password);
      foreach (IList<string> statements in statementsList)
      {
        for (int index = 0; index < statements.Count; index++)
        {
          statements[index] = statements[index].Replace("$SageDBInquiryPassword$", sageDBInquiryPassword);
          statements[index] = statements[index].Replace("$DorriViaAutoEnrollerPassword$", dorriViaAutoEnrollerPassword);
          statements[index] = statements[index].Replace("$DorriViaEventListenerPassword$", dorriViaEventListenerPassword);
        }
      }
    }

    /// <summary>
    /// Selects scripts with a version above start and up to end, where null means unbounded, plus
    /// the initial script. The final script passes because its version is above any start and it is
    /// only cut off when an end is given. The statement count is added to totalStatements.
    /// </summary>
    private static SortedDictionary<DBVersion, List<string>> GetSqlScripts(SqlDBType type, DBVersion start, DBVersion end, ref ulong totalStatements)
    {
      SortedDictionary<DBVersion, List<string>> databaseScripts = new SortedDictionary<DBVersion, List<string>>();

      foreach (KeyValuePair<DBVersion, List<string>> schemaVersion in GetSqlScript(type))
      {
        DBVersion version = schemaVersion.Key;
        
        // The initial script (0.0.0.0) is always run.
        if (version == new DBVersion(0, 0, 0, 0) || ((start == null || version > start) && (end == null || version <= end)))
        {
          List<string> statements = schemaVersion.Value;

          databaseScripts.Add(version, statements);

          totalStatements += Convert.ToUInt64(statements.Count);
        }
      }

      return databaseScripts;
    }

    #endregion

    /// <summary>
    /// Changes the status text during processing
    /// </summary>
    /// <param name="e">The progress information.</param>
    private void OnProgressChanged(ProgressChangedEventArgs e)
    {
      ProgressChanged?.Invoke(this, e);
    }

    #region Fields

    /// <summary>
    /// Caches Sql tips so that no additional requests to system tables are required.
    /// </summary>
    private static readonly Dictionary<SqlDBType, DBVersion> Tips = new Dictionary<SqlDBType, DBVersion>();

    /// <summary>
    /// Caches all of the scripts needed to perform an action.
    /// </summary>
    private static readonly Dictionary<SqlDBType, SortedDictionary<DBVersion, List<string>>> ScriptCache = new Dictionary<SqlDBType, SortedDictionary<DBVersion, List<string>>>();

    #endregion

    #region Progress Changed

    public class ProgressChangedEventArgs
    {
      public enum ChangeType
      {
        Started,
        InProgress,
        Completed,
        Canceled,
        Error,
        Warning
      }

      public ProgressChangedEventArgs(ChangeType type, string message, ulong executedSteps, ulong totalSteps)
      {
        Type = type;
        Message = message;
        TotalSteps = totalSteps;
        CurrentStep = executedSteps;
      }

      /// <summary>
      /// Gets or sets the current step count.
      /// </summary>
      public ulong CurrentStep { get; set; }

      /// <summary>
      /// Gets or sets the status message.
      /// </summary>
      public string Message { get; set; }

      /// <summary>
      /// Gets or sets the current total step count.
      /// </summary>
      public ulong TotalSteps { get; set; }

      /// <summary>
      /// Gets or sets the event type.
      /// </summary>
      public ChangeType Type { get; set; }
    }

    #endregion

    #region Upgrade Routines

    public delegate void ProgressChangedEventHandler(SqlDBUpgrader sender, ProgressChangedEventArgs e);

    public static string InvalidBackupDirectoryPathErrorText
    {
      get
      {
        return "You must define a valid default location for database backup files in SQL Server Management Studio. Refer to the SQL Guide for more information or contact customer support.";
      }
    }


    public string BackupDatabase()
    {
      string backupDirectory;
      DateTime now = DateTime.Now;
      // The file-time suffix keeps each backup name distinct, so repeated backups of the same
      // database do not collide.
      string backupFileName = string.Format(CultureInfo.CurrentCulture, "{0} {1}.bak", this.Database, now.ToFileTimeUtc());

      using (SqlConnection connection = global::Sage.Database.SqlClient.SqlConnectionHelper.CreateOpenDBConnection(Server, "master", pooling))
      {
        // SQL Server's default backup directory is used. With none configured, the backup cannot
        // be placed.
        backupDirectory = SqlCommands.GetBackupDirectory(connection);

        if (string.IsNullOrEmpty(backupDirectory))
        {
          throw new Exception(InvalidBackupDirectoryPathErrorText);
        }

        backupDirectory = Path.Combine(backupDirectory, backupFileName);

        // Progress counts are passed through unchanged, so a backup taken before upgrading reports
        // 0 of 0.
        OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, string.Format("Backing up \"{0}\".", this.Database), completedStatements, totalStatements));
        SqlCommands.BackupDatabase(connection, this.Database, backupDirectory);
        //Since full recovery is set, the logs will grow indefinetly after the backup so shrink them after the backup is taken.
        ShrinkLogFilesIfPossible(connection);
      }

      return backupDirectory;
    }

    /// <summary>
    /// Get a list of all other users with any connection to the database server.
    /// </summary>
    public List<string> ConnectedUsers()
    {
      // Get a list of all other users with any connection to the database server.
      List<string> connectedUsers = new List<string>();

      using (SqlConnection connection = global::Sage.Database.SqlClient.SqlConnectionHelper.CreateOpenServerConnection(Server))
      {
        // We need to exclude ourselves == currently connected user.
        string currentAppName = new SqlConnectionStringBuilder(connection.ConnectionString).ApplicationName;

        using (SqlCommand command = connection.CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandTimeout = 0;
          command.CommandText = "sp_who2";

          using (SqlDataReader reader = command.ExecuteReader())
          {
            if (reader.HasRows)
            {
              while (reader.Read())
              {
                // Pull the required info from the Datareader: login, host, program and database columns.
                string sqlLoginName = reader.GetString(2);
                // sp_who2 column ordinals: 2 is Login, 3 is HostName, 5 is DBName, and 10 is
                // ProgramName.
                string machineName = reader.GetString(3);
                string connectionApplicationName = reader.GetString(10).Trim();
                string databaseName = string.Empty;
                if (!reader.IsDBNull(5))
                {
                  databaseName = reader.GetString(5).Trim();
                }

                // Excluded: the sa login, this application, SQL Server Profiler, and sessions
                // sitting in master.
                if (!sqlLoginName.Equals("sa", StringComparison.InvariantCulture) &&
                    !connectionApplicationName.Equals(currentAppName, StringComparison.InvariantCulture) &&
                    !connectionApplicationName.StartsWith("SQL Server Profiler", StringComparison.CurrentCultureIgnoreCase) &&
                    !databaseName.Equals("master", StringComparison.InvariantCulture))
                {
                  string userInfo = string.Format(CultureInfo.CurrentCulture, "User: '{0}'\t\tMachine: '{1}'\t\tApplication: '{2}'", sqlLoginName, machineName, connectionApplicationName);

                  // We need to avoid duplication entries in the list.
                  if (!connectedUsers.Contains(userInfo))
                  {
                    connectedUsers.Add(userInfo);
                  }
                }
              }
            }
          }
        }
      }

      return connectedUsers;
    }

    /// <summary>
    /// Restores the database.
    /// </summary>
    /// <param name="backupFilePath">The backup file path.</param>
    public void RestoreDatabase(string backupFilePath)
    {
      using (SqlConnection connection = global::Sage.Database.SqlClient.SqlConnectionHelper.CreateOpenDBConnection(Server, "master", pooling))
      {
        OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, string.Format("Restoring \"{0}\".", this.Database), completedStatements, totalStatements));
        // The final argument is passed to the restore helper unchanged.
        SqlCommands.RestoreDatabase(connection, backupFilePath, this.Database, true);
      }
    }

    /// <summary>
    /// Throws an exception if the given database attempts to upgrade from a critical version.
    /// </summary>
    private static void VerifyDBUpgradable(string databaseName, SqlDBType databaseType, DBVersion currentVersion)
    {
      // Get the flag to skip test
      string skipTestFlag = Environment.GetEnvironmentVariable("DORRIVIA_SKIP_UPGRADABLE_TEST");

      // Perform the test unless both the environment variable and domain check 
      // are true
      if ((string.Compare(skipTestFlag, "true", StringComparison.OrdinalIgnoreCase) == 0 ||
          string.Compare(skipTestFlag, "1", StringComparison.OrdinalIgnoreCase) == 0) &&
          DomainHelper.IsOnSageDomain())
      {
        return;
      }

      IList<NonupgradableDBVersionRange> unsupportedDBVersions;

      if (NonupgradableDBVersionRange.NonupgradableVersions.TryGetValue(databaseType, out unsupportedDBVersions))
      {
        foreach (NonupgradableDBVersionRange range in unsupportedDBVersions)
        {
          // Ranges are inclusive at both ends.
          if (currentVersion >= range.MinimumVersion && currentVersion <= range.MaximumVersion)
          {
            throw new NonupgradableDBException(string.Format(CultureInfo.CurrentCulture, Strings.DBCreatedByNonReleasedVersionExceptionMsg, databaseName));
          }
        }
      }
    }

    #region Private Methods

    /// <summary>
    /// Upgrades the database to the current destinationversion.
    /// </summary>
    private void Upgrade()
    {
      // Connect to the database.
      using (SqlConnection connection = global::Sage.Database.SqlClient.SqlConnectionHelper.CreateOpenDBConnection(Server, Database, pooling))
      {
        // Scripts drive progress through PRINT-style info messages. The handler below turns them
        // into totals and the duplicate flag.
        connection.InfoMessage += ConnectionInfoMessage;
        connection.FireInfoMessageEventOnUserErrors = false;

        string statement = string.Empty;

        try
        {
          // Make sure that something there that looks like an estimating database.
          SqlDBType targetDBType = SqlUtilities.GetDatabaseType(connection);
          if (targetDBType != SqlDBType.Undefined)
          {
            // Security is disabled before any script runs and re-enabled only when this run
            // disabled it. An exception skips re-enabling.
            bool uninstalled = this.UninstallSecurity(connection);

            DBVersion dbVersion = SqlUtilities.GetDatabaseVersion(connection);
            if (!SkipNonupgradableVersionCheck)
            {
              VerifyDBUpgradable(this.Database, type, dbVersion);
            }

            // The count is added onto totalStatements, so calling Upgrade twice on one instance
            // accumulates the totals.
            SortedDictionary<DBVersion, List<string>> sortedScripts = GetSqlScripts(type, dbVersion, DestinationVersion, ref totalStatements);

            Stopwatch stopwatch = new Stopwatch();

            using (SqlCommand command = connection.CreateCommand())
            {
              command.CommandType = CommandType.Text;
              command.CommandTimeout = 0;

              foreach (KeyValuePair<DBVersion, List<string>> schemaVersion in sortedScripts)
              {
                stopwatch.Start();

                // A script may switch databases, so each version starts again in the target
                // database.
                connection.ChangeDatabase(Database);

                if (stopRequested)
                {
                  throw new UserInitiatedCancel();
                }

                DBVersion version = schemaVersion.Key;
                // Kept for the error log, so a failure names the script version being run.
                statement = version.ToString();
       
                List<string> statements = schemaVersion.Value;

                int currentScriptCount = statements.Count;

                OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, string.Format("Starting script: {0}", version), completedStatements, totalStatements));

                foreach (string sqlStatement in statements)
                {
                  if (stopRequested)
                  {
                    throw new UserInitiatedCancel();
                  }

                  command.CommandText = sqlStatement;
                  OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, sqlStatement, completedStatements, totalStatements));
                  command.ExecuteNonQuery();

                  // A script signals duplicateScript to say it is already applied. The rest of its
                  // statements are skipped, the version is recorded, and progress jumps by the
                  // statements left.
                  if (duplicateScript)
                  {
                    duplicateScript = false;

                    // If the script is the same, then subtract the remaining number of statements.
                    completedStatements += Convert.ToUInt64(currentScriptCount);
                    SqlUtilities.SetDatabaseVersion(connection, version);

                    // We only need to break out of foreach statement in this case.
                    break;
                  }

                  ++completedStatements;
                  --currentScriptCount;
                }

                stopwatch.Stop();
                long elapsed = stopwatch.ElapsedMilliseconds;
                stopwatch.Restart();

                OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, string.Format("Completed script: {0}", version), completedStatements, totalStatements));
              }
            }

            if (uninstalled)
            {
              // Estimates get auto enroll only when security was not reinstalled.
              this.InstallSecurity(connection);
            }
            else if (targetDBType == SqlDBType.Estimate)
            {
              //Make sure auto enroll is enabled for Estimates.
              SqlUtilities.EnableAutoEnroll(connection);
            }
          }
          else
          {
            OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.Error, "Database was wrong type.", completedStatements, totalStatements));
          }
        }
        catch (UserInitiatedCancel exception)
        {
          OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.Canceled, exception.Message, completedStatements, totalStatements));
        }
        catch (Exception e)
        {
          if (thread != null)
          {
            StringBuilder sbAdditionalInfo = new StringBuilder();
            sbAdditionalInfo.AppendLine("Date: " + DateTime.Today.ToShortDateString());
            sbAdditionalInfo.AppendLine("Time: " + DateTime.Now.ToShortTimeString());
            sbAdditionalInfo.AppendLine("Where: SqlDBUpgrader.Upgrade()");
            sbAdditionalInfo.AppendLine();
            sbAdditionalInfo.AppendLine("Message:");
            sbAdditionalInfo.AppendLine();
           sbAdditionalInfo.AppendLine(string.Format(CultureInfo.CurrentCulture, "The {0} script failed with this error:\n\n{1}", statement, e));

            EstimatingEventLogger.WriteException(EstimatingEventSource.Database, e, sbAdditionalInfo.ToString());
          }

          OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.Error, e.Message, completedStatements, totalStatements));

          // If not running on the worker thread.
          if ((thread == null) || (thread.ThreadState != System.Threading.ThreadState.Running))
          {
            throw;
          }

          return;
        }

        // Without a destination, the check compares against the highest numbered script version.
        DBVersion targetDBVersion = DestinationVersion ?? GetTargetVersion(type);

        // Reaching this point after a cancel still runs the version check and reseeding.
        if (SqlUtilities.GetDatabaseVersion(connection) < targetDBVersion)
        {
          OnProgressChanged(new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.Error, string.Format("The database {0} is version {1} but should be version {2}.", Database, SqlUtilities.GetDatabaseVersion(connection), targetDBVersion), completedStatements, totalStatements));

          // If not running on the worker thread.
          if ((thread == null) || (thread.ThreadState != System.Threading.ThreadState.Running))
          {
            throw new Exception($"The database {Database} is version {SqlUtilities.GetDatabaseVersion(connection)} but should be version {targetDBVersion}.");
          }
        }

        // Reseed failures are logged and never fail the upgrade.
        MaybeReseedTableIdentities(connection);
      }
    }

    /// <summary>
    /// Reads out table identity values from the system tables for the specified connection 
    /// and seeds all identity tables with random values.
    /// </summary>
    /// <param name="connection">Connection to the database. The connection is expected to be 
    /// opened.</param>
    private static void MaybeReseedTableIdentities(SqlConnection connection)
    {
      try
      {
        MaybeReseedTableIdentitiesNoCatch(connection);
      }
      catch (Exception ex) when (Utility.ExceptionHelper.IsCatchableExceptionType(ex))
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.Database, ex, "Failed to reseed table identities.");
      }
    }

    /// <summary>
    /// Reads out table identity values from the system tables for the specified connection 
    /// and seeds all identity tables with random values.
    /// </summary>
    /// <param name="connection">Connection to the database. The connection is expected to be 
    /// opened.</param>
    /// <remarks>
    /// This method doesn't catch exceptions.
    /// </remarks>
    private static void MaybeReseedTableIdentitiesNoCatch(SqlConnection connection)
    {
      const string envVariableName = "ENABLE_RANDOM_TABLE_IDENTITY";
      string enableReseedText = Environment.GetEnvironmentVariable(envVariableName);

      // Reseeding runs only when the variable is "1" or "true", ignoring case.
      if (enableReseedText != "1" && string.Compare(enableReseedText, "true", StringComparison.OrdinalIgnoreCase) != 0)
      {
        return;
      }

      int seed = Environment.TickCount;

      int userSpecifiedSeed;
      if (int.TryParse(Environment.GetEnvironmentVariable("RANDOM_TABLE_IDENTITY_SEED"), 
        out userSpecifiedSeed))
      {
        // A fixed seed makes the offsets repeatable. Only a random seed is logged, so that run can
        // be reproduced.
        seed = userSpecifiedSeed;
      }
      else
      {
        string traceMessage = string.Format(
          CultureInfo.InvariantCulture, 
          "Used random seed {0} for seeding identities of the [{1}].[{2}] database.",
          seed,
          connection.DataSource,
          connection.Database);
        EstimatingEventLogger.WriteInfoMessage(EstimatingEventSource.Database, traceMessage);
      }
      
      Random randomizer = new Random(seed);
      
      ReseedTableIdentities(connection, randomizer);
    }

    /// <summary>
    /// Reads all identity tables and their respective current identity values from the 
    /// specified database connection.
    /// </summary>
    /// <param name="connection">Connection to a database. The connection is expected to be opened.</param>
    /// <returns>Returns a tuple whose head is the identity table name and tail is the table's current 
    /// identity value.</returns>
    private static IList<Tuple<string, int>> ReadIdentityTablesAndCurrentIdentities(SqlConnection connection)
    {
      const string selectIdentityTablesText =
      @"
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
      List<Tuple<string, int>> result = new List<Tuple<string, int>>();
      using (SqlCommand command = connection.CreateCommand())
      {
        command.CommandText = selectIdentityTablesText;

        using (SqlDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            string tableName = reader.GetString(0);

            // A null last_value means no identity has been issued yet, so 1 is used as the base.
            int lastValue = 1;
            if (!reader.IsDBNull(1))
            {
              lastValue = reader.GetInt32(1);
            }

            result.Add(new Tuple<string, int>(tableName, lastValue));
          }
        }
      }

      return result;
    }

    private static void ReseedTableIdentities(SqlConnection connection, Random randomizer)
    {
      IList<Tuple<string, int>> tables = 
        ReadIdentityTablesAndCurrentIdentities(connection);

      using (SqlCommand command = connection.CreateCommand())
      {
        command.CommandText = "DBCC CHECKIDENT(@TableName, RESEED, @Offset);";
        SqlParameter nameParameter = command.Parameters.Add(
          "@TableName", SqlDbType.NVarChar, 128);
        SqlParameter offsetParameter = command.Parameters.Add(
          "@Offset", SqlDbType.Int);

        foreach (Tuple<string, int> identityTable in tables)
        {
          nameParameter.Value = identityTable.Item1;
          // Example: last value 1 plus a random 1 to 9999 gives a reseed between 2 and 10000.
          offsetParameter.Value = identityTable.Item2 + randomizer.Next(1, 10000);

          command.ExecuteNonQuery();
        }
      }
    }

    private void ConnectionInfoMessage(object sender, SqlInfoMessageEventArgs e)
    {
      if (e.Message.StartsWith("stepIncrement:", StringComparison.OrdinalIgnoreCase))
      {
        //Add the number to the total.
        ulong increaseBy = Convert.ToUInt32(e.Message.Substring(14, e.Message.Length - 14));
        totalStatements += increaseBy;
      }
      else if (e.Message.StartsWith("stepDecrement:", StringComparison.OrdinalIgnoreCase))
      {
        //Take the number from the total.
        ulong decreaseBy = Convert.ToUInt32(e.Message.Substring(14, e.Message.Length - 14));
        // ulong arithmetic: a decrement larger than the total wraps rather than going negative.
        totalStatements -= decreaseBy;
      }
      else if (e.Message.StartsWith("status:", StringComparison.OrdinalIgnoreCase))
      {
        
      }
      else if (e.Message.StartsWith("duplicateScript:", StringComparison.OrdinalIgnoreCase))
      {
        duplicateScript = true;
      }
    }

    private bool UninstallSecurity(IDbConnection connection)
    {
      if (!SqlUtilities.IsSecurityEnabled(connection as SqlConnection))
      {
        return false;
      }

      // The current step is reported as 0 because no script has run yet.
      ProgressChangedEventArgs e = new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, "Uninstalling security.", 0, totalStatements);
      OnProgressChanged(e);

      SqlUtilities.DisableSecurity(connection as SqlConnection);

      return true;
    }

    private void InstallSecurity(IDbConnection connection)
    {
      ProgressChangedEventArgs e = new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, "Installing security.", totalStatements, totalStatements);
      OnProgressChanged(e);

      SqlUtilities.EnableSecurity(connection as SqlConnection);
    }

    /// <summary>
    /// Shrinks the log file if possible.
    /// </summary>
    /// <remarks>
    /// Because we forbid all other connections to the database, the use of this method is somewhat 
    /// limited. The exception would be, for instance, if some other external process connects 
    /// to the database and runs in parallel to the upgrader. 
    /// </remarks>
    private void ShrinkLogFilesIfPossible(SqlConnection connection)
    {
      // Since we only set the full recovery model on the estimating database, lets focus here.
      if (global::Sage.Database.SqlClient.SqlCommands.ReadRecoveryModel(connection, Database) == global::Sage.Database.SqlClient.SqlDBRecoveryModel.Full)
      {
        ProgressChangedEventArgs e = new ProgressChangedEventArgs(ProgressChangedEventArgs.ChangeType.InProgress, "Shrinking the log file.", totalStatements, totalStatements);
        OnProgressChanged(e);

        // TruncateLogFiles runs against the current database, so the connection leaves master
        // first.
        connection.ChangeDatabase(Database);
        global::Sage.Database.SqlClient.SqlCommands.TruncateLogFiles(connection, Database);
      }
    }

    #endregion

    #region Fields

    private readonly SqlDBType type;
    private System.Threading.Thread thread;
    private readonly bool pooling;
    private ulong completedStatements;
    private bool duplicateScript;
    private bool stopRequested;
    private ulong totalStatements;

    #endregion

    /// <summary>
    /// Thrown when the upgrader must exit prematurely due to a user initiated cancel.
    /// </summary>
    private sealed class UserInitiatedCancel : Exception
    {
      /// <summary>
      /// Initializes a new instance of the UserInitiatedCancel class.
      /// </summary>
      public UserInitiatedCancel()
        : base("The upgrade was cancelled.")
      {
      }
    }

    #endregion
  }
}
