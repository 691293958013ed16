using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Database;
using DorriVia.Licensing.Internal;
using Sage.Database.SqlClient;
using Sage.Platform;

namespace DorriVia.DataAccess
{
  /// <summary>
  /// Contains the helpers that deal with the execution of database commands.
  /// </summary>
  internal static class EstStoredProcs
  {
    #region Private constant and read-only fields
    /// <summary>
    /// User access options mapping.
    /// </summary>
    private static Dictionary<UserAccessMode, string> UserAccessOptions
    {
      get
      {
        // A new dictionary is built on every read, so callers can never alter the shared mapping.
        // UnknownUserMode maps to an empty string, which leaves "SET " with no option after it.
        return new Dictionary<UserAccessMode, string>
        {
          { UserAccessMode.MultipleUserMode, "MULTI_USER" },
          { UserAccessMode.RestrictedUserMode, "RESTRICTED_USER" },
          { UserAccessMode.SingleUserMode, "SINGLE_USER" },
          { UserAccessMode.UnknownUserMode, string.Empty }
        };
      }
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// Sets up the id parameter data table.
    /// </summary>
    /// <param name="table">Data table parameter to set up.</param>
    internal static void SetupEstimateIdParameterDataTable(DataTable table)
    {
      // Any existing columns are dropped so the table always ends up with exactly one Id column of
      // type int, whatever shape it had before.
      if (table.Columns.Count > 0)
      {
        table.Columns.Clear();
      }
      table.Columns.Add(new DataColumn("Id", typeof(int)));
    }

    /// <summary>
    /// Add estimate table id parameter to data command.
    /// </summary>
    /// <param name="command">The command to add to.</param>
    /// <param name="parameterName">Parameter name to use.</param>
    /// <param name="estimateIdTable">The table data (must have Id column).</param>
    /// <param name="estimateList">
    /// List of estimate id to add.
    /// </param>
    internal static void AddEstimateIdTableParameter(IDbCommand command, string parameterName, DataTable estimateIdTable, IList<int> estimateList)
    {
      SetupEstimateIdParameterDataTable(estimateIdTable);
      // Reserving room for every id up front avoids growing the row storage while the rows are
      // added one at a time.
      estimateIdTable.MinimumCapacity = estimateList.Count;

      foreach (int estimateId in estimateList)
      {
        estimateIdTable.Rows.Add(estimateId);
      }

      // The table is sent as a SQL Server table-valued parameter, so the parameter type on the
      // server must have a single int column that matches the shape set up above.
      var parameter = new System.Data.SqlClient.SqlParameter
      {
        ParameterName = parameterName,
        SqlDbType = SqlDbType.Structured,
        Value = estimateIdTable
      };
      command.Parameters.Add(parameter);
    }

    /// <summary>
    /// Searches the database to returns a list of valid estimates.
    /// </summary>
    /// <param name="connectionInfo">The connection info.</param>
    /// <param name="estimates">The list of estimates in the database.</param>
    internal static void SearchEstimateDatabase(ConnectionInfo connectionInfo, ICollection<ConnectionInfo> estimates)
    {
      var edbInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo) as EstimateDBConnectionInfo;

      // A connection that does not resolve to an estimate database adds nothing and leaves the
      // collection untouched.
      if (edbInfo == null)
      {
        return;
      }

      IList<System.Tuple<int, string>> estimateIdAndNames = GetEstimateIdentifiersAndNames(connectionInfo);

      foreach (System.Tuple<int, string> estimateIdAndName in estimateIdAndNames)
      {
        // Each estimate shares the database connection info, and only its identity and name are
        // set.
        var connInfo = new EstimateConnectionInfo(edbInfo)
        {
          Identity = estimateIdAndName.Item1,
          Name = estimateIdAndName.Item2
        };
        estimates.Add(connInfo);
      }
    }

    /// <summary>
    /// Builds a list of estimates identifiers and names that do not 
    /// have a corruption marker.
    /// </summary>
    /// <param name="connectionInfo">The connection information.</param>
    /// <returns>Generated list.</returns>
    internal static IList<System.Tuple<int, string>> GetEstimateIdentifiersAndNames(ConnectionInfo connectionInfo)
    {
      var helper = new SqlCrudHelper(ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo));

      // The existence check lets a database without a dbo.Estimate table or view return no result
      // set instead of raising an error. The inner join keeps only estimates that have a
      // _BuildInfo row with Invalid = 0.
      var estimateIdAndNames = helper.ExecuteCommand(
        @"
IF
    EXISTS
    (
        SELECT
            [TABLE_NAME]
        FROM
            [INFORMATION_SCHEMA].[TABLES]
        WHERE
            [TABLE_SCHEMA] = 'dbo' AND
            [TABLE_NAME] = 'Estimate' AND
            [TABLE_TYPE] in ('BASE TABLE','VIEW')
    )
    SELECT 
        e.[EstimateId]
        ,[Name]
    FROM 
        [dbo].[Estimate] e
    INNER JOIN
        [dbo].[_BuildInfo] b
    ON
        e.[EstimateId] = b.[EstimateId] AND
        b.[Invalid] = 0
",
CommandType.Text,
null, // no parameters
command =>
{
  // When the IF branch does not run there is no result set, and Read returns false at once, so the
  // list comes back empty.
  using (IDataReader reader = command.ExecuteReader())
  {
    var items = new List<System.Tuple<int, string>>();

    while (reader.Read())
    {
      int estimateId = reader.GetInt32(0);

      // Note that the name attachment was generated using CHAR column type,
      // so the trailing spaces will have to be erased before returning.
      string name = reader.GetString(1).TrimEnd();

      items.Add(System.Tuple.Create(estimateId, name));
    }

    return items;
  }
}
        );

      return estimateIdAndNames;
    }

    /// <summary>
    /// Builds a list of estimates identifiers that do not 
    /// have a corruption marker.
    /// </summary>
    /// <param name="connectionInfo">The connection information.</param>
    /// <returns>Generated list.</returns>
    internal static IList<int> GetEstimateIdentifiers(ConnectionInfo connectionInfo)
    {
      var helper = new SqlCrudHelper(ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo));

      // This is the same query as in GetEstimateIdentifiersAndNames without the name column. Keep
      // both filters in step so the two lists always agree.
      var estimateIdAndNames = helper.ExecuteCommand(
        @"
IF
    EXISTS
    (
        SELECT
            [TABLE_NAME]
        FROM
            [INFORMATION_SCHEMA].[TABLES]
        WHERE
            [TABLE_SCHEMA] = 'dbo' AND
            [TABLE_NAME] = 'Estimate' AND
            [TABLE_TYPE] in ('BASE TABLE','VIEW')
    )
    SELECT 
        e.[EstimateId]
    FROM 
        [dbo].[Estimate] e
    INNER JOIN
        [dbo].[_BuildInfo] b
    ON
        e.[EstimateId] = b.[EstimateId] AND
        b.[Invalid] = 0
",
CommandType.Text,
null, // no parameters
command =>
{
  using (IDataReader reader = command.ExecuteReader())
  {
    var items = new List<int>();

    while (reader.Read())
    {
      int estimateId = reader.GetInt32(0);
      items.Add(estimateId);
    }

    return items;
  }
}
        );

      return estimateIdAndNames;
    }

    /// <summary>
    /// Reactivates the standard database.
    /// </summary>
    /// <param name="connectionInfo">The standard database connection info.</param>
    internal static void ReactivateDB(StandardDBConnectionInfo connectionInfo)
    {
      using (var authentication = ClientAuthentication.BuildSqlDBRegistrationClient())
      {
        using (var activation = new DBActivation())
        {
          // Authentication has to run before the activation info is read and the existing
          // activation is tested.
          authentication.Authenticate();
          DBActivationInfo activationInfo = activation.GetDBActivationInfo(connectionInfo);
          if (DBActivation.TryTestExistingDBActivation(activationInfo))
          {
            // A new activation is applied only when a valid activation exists and its publisher
            // differs from the current registration name. An activation that fails the test is
            // left as it is.
            if (DBActivation.CurrentRegistrationName != activationInfo.DBPublisher)
            {
              string userName = DBActivation.CurrentRegistrationName;
              // The code is worked out from the stored serial number, the current registration
              // name and the stored publisher, and those same values are passed to Activate.
              uint activationCode = EstimatingSecurity.CalcActivationCode(activationInfo.DBSerialNumber, userName, activationInfo.DBPublisher);
              activation.Activate(connectionInfo, userName, activationInfo.DBSerialNumber, activationCode, activationInfo.DBPublisher);
            }
          }
        }
      }
    }

    /// <summary>
    /// Executes the set DB access mode stored procedure.
    /// </summary>
    /// <param name="serverConnection">The server connection.</param>
    /// <param name="databaseName">The database name.</param>
    /// <param name="mode">The user access mode.</param>
    internal static void DoSetDBUserAccessMode(DbConnection serverConnection, string databaseName, UserAccessMode mode)
    {
      DoSetDBUserAccessMode(serverConnection, databaseName, mode, false);
    }

    /// <summary>
    /// Executes the set DB access mode stored procedure.
    /// </summary>
    /// <param name="serverConnection">The server connection.</param>
    /// <param name="databaseName">The database name.</param>
    /// <param name="mode">The user access mode.</param>
    /// <param name="force">Whether to force the operation.</param>
    internal static void DoSetDBUserAccessMode(
      DbConnection serverConnection,
      string databaseName,
      UserAccessMode mode,
      bool force
      )
    {
      // Clearing the pools closes idle pooled connections, which would otherwise keep sessions
      // open on the database and block the mode change.
      System.Data.SqlClient.SqlConnection.ClearAllPools();

      using (DbCommand command = serverConnection.CreateCommand())
      {
        // An unknown mode yields "SET " with no option, and the server will then reject the
        // statement.
        string userMode = "SET " + UserAccessOptions[mode];
        if (force)
        { // WITH ROLLBACK IMMEDIATE
          // ROLLBACK IMMEDIATE rolls back open transactions in other sessions and disconnects
          // them. NO_WAIT makes the statement fail at once if it cannot take effect straight away.
          userMode += " WITH ROLLBACK IMMEDIATE";
        }
        else
        {  // WITH NO_WAIT
          userMode += " WITH NO_WAIT";
        }

        // A database name cannot be passed as a parameter here, so it is bracket-quoted and any ]
        // inside it is doubled. For example, a]b becomes [a]]b]. A null name becomes [].
        command.CommandText =
          "ALTER DATABASE" +
          " [" + (databaseName ?? string.Empty).Replace("]", "]]") + "] " + userMode;

        SqlCommandHandler.ExecuteNonQuery(command);
      }
    }

    #endregion
  }
}
