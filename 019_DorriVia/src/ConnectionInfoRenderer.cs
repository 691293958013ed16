/*
 * Turns connection description objects into readable display text, and reads or writes their Name
 * by checking in turn whether the object is an EstimateConnectionInfo, a DBConnectionInfo or an
 * InstanceConnectionInfo. The per-object BuildDisplayString collects server, database, estimate
 * name and identity from the object, then hands them to the overload that picks a resource format
 * string. BuildRangeDisplayString joins those per-object strings line by line, up to a limit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DorriVia
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public static class ConnectionInfoRenderer
  {
    /// <summary>
    /// Caps the output at 10 entries.
    /// </summary>
    public static string BuildRangeDisplayString(IEnumerable<ConnectionInfo> connectionsInfo)
    {
      return BuildRangeDisplayString(connectionsInfo, 10);
    }

    /// <summary>
    /// Trace with maxItems 2 and three entries: the result is "A", newline, "B", newline, "...".
    /// Empty input gives an empty string. A maxItems of 0 or less with non-empty input gives just
    /// "...", because the builder is still empty when the limit is hit.
    /// </summary>
    public static string BuildRangeDisplayString(IEnumerable<ConnectionInfo> connectionsInfo, int maxItems)
    {
      if (connectionsInfo == null)
        throw new ArgumentNullException("connectionsInfo");

      StringBuilder sb = new StringBuilder();
      int count = 0;

      foreach (ConnectionInfo connectionInfo in connectionsInfo)
      {
        // The line break comes before the limit check, so the "..." marker lands on its own line.
        if (sb.Length > 0)
          sb.AppendLine();

        if (count >= maxItems)
        {
          sb.Append("...");
          // Stops the enumeration, so entries past the limit are never read.
          break;
        }

        sb.Append(BuildDisplayString(connectionInfo));
        count++;
      }

      return sb.ToString();
    }

    /// <summary>
    /// Picks a case from which parts are non-empty. With both server and database it uses the full
    /// format, with the estimate name added when the kind is Estimate and the identity is positive.
    /// With only a server it uses the server-only format. With only a database it returns the
    /// estimate name or the database. With neither it returns the no-connection text.
    /// </summary>
    public static string BuildDisplayString(EstimatingDBKind databaseType, string server, string database, int estimateIdentity, string estimateName)
    {
      if (!string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(database))
      {
        if (databaseType == EstimatingDBKind.Estimate && estimateIdentity > 0)
        {
          // An empty estimate name is replaced with the placeholder resource before formatting.
          if (string.IsNullOrEmpty(estimateName))
            estimateName = DorriVia.Resources.Strings.NoEstimateName;
          return string.Format(CultureInfo.CurrentCulture, DorriVia.Resources.Strings.ConnectionDisplayFullAndEstimateName, estimateName, database, server);
        }
        return string.Format(CultureInfo.CurrentCulture, DorriVia.Resources.Strings.ConnectionDisplayFull, database, server);
      }
      if (!string.IsNullOrEmpty(server))
        return string.Format(CultureInfo.CurrentCulture, DorriVia.Resources.Strings.ConnectionDisplayServerOnly, server);
      if (!string.IsNullOrEmpty(database))
      {
        if (databaseType == EstimatingDBKind.Estimate && estimateIdentity > 0)
          return !string.IsNullOrEmpty(estimateName) ? estimateName : DorriVia.Resources.Strings.NoEstimateName;
        return database;
      }
      return DorriVia.Resources.Strings.NoConnection;
    }

    public static string BuildDisplayString(ConnectionInfo connectionInfo)
    {
      if (connectionInfo == null)
        throw new ArgumentNullException("connectionInfo");
      // The defaults (empty strings and identity 0) make non-estimate objects skip both estimate
      // branches in the overload.
      EstimateConnectionInfo estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
      string estimateName = estimateConnectionInfo != null ? estimateConnectionInfo.Name : string.Empty;
      int estimateIdentity = estimateConnectionInfo != null ? estimateConnectionInfo.Identity : 0;
      // For an estimate, the database and server names are read through its DBConnectionInfo and
      // that object's InstanceConnectionInfo.
      string database = estimateConnectionInfo != null ? estimateConnectionInfo.DBConnectionInfo.Name : string.Empty;
      string server = estimateConnectionInfo != null ? estimateConnectionInfo.DBConnectionInfo.InstanceConnectionInfo.Name : string.Empty;
      // Each later match overwrites what the earlier checks set, and the estimate name and
      // identity keep their defaults.
      DBConnectionInfo dbConnectionInfo = connectionInfo as DBConnectionInfo;
      if (dbConnectionInfo != null)
      {
        database = dbConnectionInfo.Name;
        server = dbConnectionInfo.InstanceConnectionInfo.Name;
      }
      InstanceConnectionInfo instanceConnectionInfo = connectionInfo as InstanceConnectionInfo;
      if (instanceConnectionInfo != null)
        server = instanceConnectionInfo.Name;
      // The database kind comes from ConnectionInfoNavigator, not from the casts above.
      return BuildDisplayString(ConnectionInfoNavigator.GetDatabaseType(connectionInfo), server, database, estimateIdentity, estimateName);
    }

    /// <summary>
    /// Returns the Name of the first matching type, checked as estimate, then database, then
    /// instance; any other type gives an empty string.
    /// </summary>
    public static string GetName(ConnectionInfo connectionInfo)
    {
      if (connectionInfo == null)
        throw new ArgumentNullException("connectionInfo");
      EstimateConnectionInfo estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
        return estimateConnectionInfo.Name;
      DBConnectionInfo dbConnectionInfo = connectionInfo as DBConnectionInfo;
      if (dbConnectionInfo != null)
        return dbConnectionInfo.Name;
      InstanceConnectionInfo instanceConnectionInfo = connectionInfo as InstanceConnectionInfo;
      return instanceConnectionInfo != null ? instanceConnectionInfo.Name : string.Empty;
    }

    /// <summary>
    /// Uses the same check order as GetName; an object of any other type is left unchanged.
    /// </summary>
    public static void SetName(ConnectionInfo connectionInfo, string name)
    {
      if (connectionInfo == null)
        throw new ArgumentNullException("connectionInfo");
      EstimateConnectionInfo estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
      {
        estimateConnectionInfo.Name = name;
      }
      else
      {
        DBConnectionInfo dbConnectionInfo = connectionInfo as DBConnectionInfo;
        if (dbConnectionInfo != null)
        {
          dbConnectionInfo.Name = name;
        }
        else
        {
          InstanceConnectionInfo instanceConnectionInfo = connectionInfo as InstanceConnectionInfo;
          if (instanceConnectionInfo == null)
            return;
          instanceConnectionInfo.Name = name;
        }
      }
    }
  }
}
