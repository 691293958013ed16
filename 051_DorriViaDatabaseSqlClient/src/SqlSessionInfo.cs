/*
 * Keeps one instance for the whole process that holds a SQL connection string and an estimate
 * database name. Both are loaded from the active system info when the instance is first created.
 * Setting Server builds the connection string with integrated security and the process name as the
 * application name. Reading Server takes the data source back out of that string. Load resets both
 * values before it reloads them. If construction fails, both values are left empty, so IsValid
 * returns false.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;

namespace DorriVia.Database.SqlClient
{
  /// <summary>
  /// Holds the server and estimate database of the active session.
  /// </summary>
  public sealed class SqlSessionInfo
  {
    private SqlSessionInfo()
    {
      try
      {
        Load();
      }
      catch (Exception)
      {
        // Catching the failure here stops it from escaping the static field initializer that
        // creates the singleton, and leaves an empty session instead.
        Clear();
      }
    }

    public static SqlSessionInfo Instance
    {
      get
      {
        lock (SyncRoot)
        {
          return SingletonSession;
        }
      }
    }

    public bool IsValid => !string.IsNullOrEmpty(ConnectionString) && !string.IsNullOrEmpty(EstimateDBName);

    public string Server
    {
      get
      {
        if (!string.IsNullOrEmpty(ConnectionString))
        {
          SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
          return builder.DataSource;
        }
        return string.Empty;
      }

      set
      {
        // Setting a server clears the database name, so Load has to assign EstimateDBName after
        // Server.
        EstimateDBName = string.Empty;
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
        {
          DataSource = value,
          IntegratedSecurity = true,
          ApplicationName = Process
          .GetCurrentProcess()
          .ProcessName
        };
        ConnectionString = builder.ConnectionString;
      }
    }

    /// <summary>
    /// Gets an estimating sql connection string.
    /// </summary>
    public string ConnectionString { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the name of the estimate database.
    /// </summary>
    public string EstimateDBName { get; set; }

    public void Load()
    {
      Clear();

      EstimatingSystemInfo systemInfo = EstimatingSystemInfoHelper.ActiveSystemInfo;
      // When there is no active system info, the session stays cleared and IsValid is false.
      if (systemInfo == null)
        return;

      Server = systemInfo.ServerInstance;
      EstimateDBName = systemInfo.EstimatesDatabase;
    }

    public void Clear()
    {
      ConnectionString = string.Empty;
      EstimateDBName = string.Empty;
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "Server='{0}', EstimateDBName='{1}'", Server, EstimateDBName);
    }

    private static readonly object SyncRoot = new object();
    private static readonly SqlSessionInfo SingletonSession = new SqlSessionInfo();
  }
}
