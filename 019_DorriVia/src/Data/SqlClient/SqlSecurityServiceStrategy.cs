/*
 * Reads and writes security data for an estimate database on SQL Server. It covers global flags,
 * features, roles, users, role links and per-estimate user permissions. Scalar flags are read
 * through SELECT statements over Security-schema functions and written through one-parameter
 * stored procedures. Collection reads fill plain value rows from a stored procedure, then join
 * them in memory against freshly read roles, features, users or estimate infos. Rows whose keys
 * find no match are dropped. Every entity built here is marked Unchanged and stamped with this
 * strategy's ConnectionInfo and ReadOptions. The nested writer policies turn pending entity
 * changes into insert, update, upsert and delete procedure calls inside a caller-supplied
 * transaction.
 */
using DorriVia.Data.EntityValues;
using Sage.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using static DorriVia.Data.SqlClient.SqlCrudHelper;

namespace DorriVia.Data.SqlClient
{
  // SQL Server 2005+
  internal sealed class SqlSecurityServiceStrategy :
    SqlServiceStrategy, ISecurityServiceStrategy
  {
    #region Constructors

    /// <summary>
    /// Adds no state of its own: the factory, connection info, read options and read cache all go
    /// straight to the SqlServiceStrategy base constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal SqlSecurityServiceStrategy(
      SqlServiceStrategyFactory serviceStrategyFactory,
      EstimateDBConnectionInfo connectionInfo,
      EntityReadOptions readOptions,
      EntityReadCacheSet readCache)
      : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Re-exposes the base connection info under its concrete type. The constructor only ever hands
    /// the base an EstimateDBConnectionInfo, so the downcast holds for what this class passes in.
    /// This is the value copied onto every entity built below.
    /// </summary>
    public new EstimateDBConnectionInfo ConnectionInfo
    {
      get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Every flag reader follows this shape: one SELECT of a scalar Security function, then an
    /// unboxing cast. The cast throws InvalidCastException unless the helper returns a boxed bool,
    /// so a NULL or non-bit result from the function fails here rather than defaulting to false.
    /// </summary>
    public bool ReadIsSecurityInstalled()
    {
      const string CommandText = "SELECT [Security].[GetRLSInstalled]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    /// <summary>
    /// Paired by name with WriteAllowViewAllEstimates below; the value comes straight from the
    /// database on each call and is not cached here.
    /// </summary>
    public bool ReadAllowViewAllEstimates()
    {
      const string CommandText = "SELECT [Security].[GetAllowViewAllEstimates]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    public bool ReadAllowEditAllEstimates()
    {
      const string CommandText = "SELECT [Security].[GetAllowEditAllEstimates]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    /// <summary>
    /// Read with the same unboxing cast as the other flags, so it has the same requirement of a
    /// non-null bit result.
    /// </summary>
    public bool ReadDefaultAllowViewNewEstimates()
    {
      const string CommandText = "SELECT [Security].[GetDefaultAllowViewNewEstimates]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    public bool ReadDefaultAllowEditNewEstimates()
    {
      const string CommandText = "SELECT [Security].[GetDefaultAllowEditNewEstimates]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    /// <summary>
    /// Every flag writer passes its argument as a single parameter named Value to a Security stored
    /// procedure. It inspects no return value or row count, so the only failure signal is an
    /// exception from the helper.
    /// </summary>
    public void WriteAllowViewAllEstimates(bool value)
    {
      const string StoredProcedureName = "[Security].[SetAllowViewAllEstimates]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    public void WriteAllowEditAllEstimates(bool value)
    {
      const string StoredProcedureName = "[Security].[SetAllowEditAllEstimates]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    public void WriteDefaultAllowViewNewEstimates(bool value)
    {
      const string StoredProcedureName = "[Security].[SetDefaultAllowViewNewEstimates]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    public void WriteDefaultAllowEditNewEstimates(bool value)
    {
      const string StoredProcedureName = "[Security].[SetDefaultAllowEditNewEstimates]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    /// <summary>
    /// Same scalar-function pattern as the estimate flags, under the Eos-prefixed names.
    /// </summary>
    public bool ReadEosEstimateOverride()
    {
      const string CommandText = "SELECT [Security].[GetEosEstimateOverride]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    public bool ReadEosHideEstimateMru()
    {
      const string CommandText = "SELECT [Security].[GetEosHideEstimateMru]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    /// <summary>
    /// Writes the flag read by ReadEosEstimateOverride through the same single Value parameter
    /// shape.
    /// </summary>
    public void WriteEosEstimateOverride(bool value)
    {
      const string StoredProcedureName = "[Security].[SetEosEstimateOverride]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    /// <summary>
    /// Same one-parameter stored procedure shape as the other flag writers.
    /// </summary>
    public void WriteEosHideEstimateMru(bool value)
    {
      const string StoredProcedureName = "[Security].[SetEosHideEstimateMru]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    /// <summary>
    /// Boolean integration flag, read and cast exactly like the other flags.
    /// </summary>
    public bool ReadAutoDeskIntegration()
    {
      const string CommandText = "SELECT [Security].[GetAutoDeskIntegration]();";
      return (bool)Helper.ReadScalarFromCommandText(CommandText);
    }

    public void WriteAutoDeskIntegration(bool value)
    {
      const string StoredProcedureName = "[Security].[SetAutoDeskIntegration]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    /// <summary>
    /// Unlike the flag readers, this uses a reference cast: a null result passes through as null,
    /// but any other non-string object, such as a DBNull, throws InvalidCastException.
    /// </summary>
    public string ReadAutoDeskUrl()
    {
      const string CommandText = "SELECT [Security].[GetAutoDeskUrl]();";
      return (string)Helper.ReadScalarFromCommandText(CommandText);
    }

    /// <summary>
    /// The string is sent without an explicit size, unlike the 128-character UserName parameter
    /// used when reading permissions by user.
    /// </summary>
    public void WriteAutoDeskUrl(string value)
    {
      const string StoredProcedureName = "[Security].[SetAutoDeskUrl]";
      DbParameter[] parameters = { Helper.CreateParameter("Value", value) };
      Helper.ExecuteNonReaderStoredProcedure(StoredProcedureName, parameters);
    }

    /// <summary>
    /// Hidden features are filtered by the stored procedure through its IncludeHidden parameter.
    /// Organizing features are filtered afterwards in memory with
    /// SecurityService.IsOrganizingFeature, so the database always returns them.
    /// </summary>
    public SecurityFeatureEntityCollection ReadFeatures(bool includeHidden, bool includeOrganizing)
    {
      const string StoredProcedureName = "[Security].[Feature_SELECT_Public]";
      DbParameter[] parameters = { Helper.CreateParameter("IncludeHidden", includeHidden) };
      var result = new SecurityFeatureEntityCollection();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, result, ReadFeatureEntity);
      // Must reverse iterate to maintain index.
      if (!includeOrganizing)
      {
        // For example, with five items where index 3 is organizing: removing it shifts index 4
        // down to 3, but the loop has already passed that slot and next visits 2, so nothing is
        // skipped or read twice.
        for (int i = result.Count - 1; i >= 0; i--)
        {
          if (SecurityService.IsOrganizingFeature(result[i]))
          {
            result.RemoveAt(i);
          }
        }
      }
      // Sort the result to maintain the same order as before.
      result.ItemsList.Sort((x, y) => { return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase); });
      // The sort uses the current culture ignoring case, so the order can change with the thread's
      // culture. List.Sort is unstable, so two names that compare equal have no fixed relative
      // order.
      return result;
    }

    /// <summary>
    /// Hidden roles are filtered by the procedure; the result is then sorted by Name with the same
    /// culture-aware, case-insensitive comparison as ReadFeatures.
    /// </summary>
    public SecurityRoleEntityCollection ReadRoles(bool includeHidden)
    {
      const string StoredProcedureName = "[Security].[Role_SELECT_Public]";
      DbParameter[] parameters = { Helper.CreateParameter("IncludeHidden", includeHidden) };
      var result = new SecurityRoleEntityCollection();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, result, ReadRoleEntity);
      // Sort the result to maintain the same order as before.
      result.ItemsList.Sort((x, y) => { return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase); });
      return result;
    }

    /// <summary>
    /// Takes no filter, so the procedure is called with a null parameter list and every user it
    /// returns is kept, sorted by Name.
    /// </summary>
    public SecurityUserEntityCollection ReadUsers()
    {
      const string StoredProcedureName = "[Security].[User_SELECT_Public]";
      var result = new SecurityUserEntityCollection();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, null, result, ReadUserEntity);
      // Sort the result to maintain the same order as before.
      result.ItemsList.Sort((x, y) => { return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase); });
      return result;
    }

    /// <summary>
    /// Costs three round trips: the raw link rows, then ReadRoles and ReadFeatures. The links are
    /// joined to those results by id, so the relation entities reference fully read role and
    /// feature objects.
    /// </summary>
    public SecurityRoleFeatureRelationEntityCollection ReadRoleFeatureRelations(bool includeHidden)
    {
      const string StoredProcedureName = "[Security].[Role_Feature_SELECT_Public]";
      DbParameter[] parameters = { Helper.CreateParameter("IncludeHidden", includeHidden) };
      var values = new List<Role_FeatureValues>();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, values, Role_FeatureValues.EstimateDBRead);
      // Both lookups are keyed by entity Id, matching the RoleID and FeatureID columns of the link
      // rows.
      var roles = ReadRoles(includeHidden).ToDictionarySetCapacity(e => e.Id);
      // Features are read with includeOrganizing false, so any link to an organizing feature finds
      // no entry and is dropped from the result even though the database returned it.
      var features = ReadFeatures(includeHidden, false).ToDictionarySetCapacity(e => e.Id);
      // Capacity is the raw row count, an upper bound because unmatched rows are skipped.
      var result = new SecurityRoleFeatureRelationEntityCollection { ItemsList = { Capacity = values.Count } };
      foreach (Role_FeatureValues value in values)
      {
        // A link is kept only when both ends resolve. A role filtered out as hidden, or a feature
        // filtered out as hidden or organizing, silently removes the link.
        if (roles.TryGetValue(value.RoleID, out SecurityRoleEntity role) &&
            features.TryGetValue(value.FeatureID, out SecurityFeatureEntity feature))
        {
          // Role and Feature point at the dictionary instances. Several links for the same role
          // therefore share one SecurityRoleEntity object rather than holding separate copies.
          var entity = new SecurityRoleFeatureRelationEntity(value, EntityState.Unchanged)
          {
            ConnectionInfo = ConnectionInfo,
            ReadOptions = ReadOptions,
            Role = role,
            Feature = feature,
          };
          result.Add(entity);
        }
      }
      return result;
    }

    /// <summary>
    /// The procedure receives no IncludeHidden parameter. includeHidden only affects ReadRoles, so
    /// when it is false, links to hidden roles are dropped by the dictionary join below.
    /// </summary>
    public SecurityRoleUserRelationEntityCollection ReadRoleUserRelations(bool includeHidden)
    {
      const string StoredProcedureName = "[Security].[Role_User_SELECT_Public]";
      var values = new List<Role_UserValues>();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, null, values, Role_UserValues.EstimateDBRead);
      var roles = ReadRoles(includeHidden).ToDictionarySetCapacity(e => e.Id);
      var users = ReadUsers().ToDictionarySetCapacity(e => e.Id);
      var result = new SecurityRoleUserRelationEntityCollection { ItemsList = { Capacity = values.Count } };
      foreach (Role_UserValues value in values)
      {
        // Both ends must resolve: a link whose user is missing from ReadUsers, or whose role was
        // filtered out, does not appear.
        if (roles.TryGetValue(value.RoleID, out SecurityRoleEntity role) &&
            users.TryGetValue(value.UserID, out SecurityUserEntity user))
        {
          var entity = new SecurityRoleUserRelationEntity(value, EntityState.Unchanged)
          {
            ConnectionInfo = ConnectionInfo,
            ReadOptions = ReadOptions,
            Role = role,
            User = user,
          };
          result.Add(entity);
        }
      }
      return result;
    }

    /// <summary>
    /// Returns an empty collection, not null, for a missing or invalid estimate. It then reads the
    /// permission rows for that estimate and joins them to users by name.
    /// </summary>
    public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo)
    {
      // Casting to ConnectionInfo makes == resolve against that static type rather than any
      // operator EstimateConnectionInfo might declare.
      if ((ConnectionInfo)connectionInfo == null || !connectionInfo.IsValid)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      const string StoredProcedureName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateId]";
      // The estimate is identified to the procedure only by its integer Identity.
      DbParameter[] parameters = { Helper.CreateParameter("EstimateId", connectionInfo.Identity) };
      var values = new List<Estimate_User_TasksValues>();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, values, Estimate_User_TasksValues.EstimateDBRead);
      // Users are read again on every call and keyed by name without regard to case, because
      // permission rows carry a UserName rather than a user id.
      var users = CreateUserDictionary(ReadUsers());
      var result = new SecurityEstimateUserPermissionsEntityCollection { ItemsList = { Capacity = values.Count } };
      foreach (Estimate_User_TasksValues value in values)
      {
        // Permission rows whose UserName matches no user returned by ReadUsers are dropped.
        if (users.TryGetValue(value.UserName, out SecurityUserEntity user))
        {
          var entity = new SecurityEstimateUserPermissionsEntity(value, EntityState.Unchanged)
          {
            ConnectionInfo = ConnectionInfo,
            ReadOptions = ReadOptions,
            EstimateConnectionInfo = connectionInfo,
            User = user,
          };
          result.Add(entity);
        }
      }
      return result;
    }

    /// <summary>
    /// Deduplicates the estimates by Identity, keeping the first occurrence. With no estimates it
    /// returns empty. With exactly one it delegates to the single-estimate overload and its
    /// scalar-parameter procedure. With two or more it makes one table-valued call.
    /// </summary>
    public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(IEnumerable<EstimateConnectionInfo> connectionInfos)
    {
      if (connectionInfos is null)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      // Keyed by Identity so the result rows, which carry only EstimateId, can be mapped back to
      // the caller's own EstimateConnectionInfo objects.
      var connectionInfoMap = new Dictionary<int, EstimateConnectionInfo>();
      foreach (var connectionInfo in connectionInfos)
      {
        if (!connectionInfoMap.ContainsKey(connectionInfo.Identity))
        {
          connectionInfoMap.Add(connectionInfo.Identity, connectionInfo);
        }
      }
      if (connectionInfoMap.Count == 0)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      // For example, passing the same estimate twice leaves one map entry and takes this path, not
      // the table-valued one.
      if (connectionInfoMap.Count == 1)
      {
        return ReadEstimateUserPermissions(connectionInfoMap.First().Value);
      }
      // The distinct ids go to UseIdentityTableParameter. The lambda receives the parameter built
      // for them, and its collection is what this overload returns.
      return UseIdentityTableParameter(connectionInfoMap.Keys.ToHashSet(), parameter =>
      {
        const string StoredProcedureName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateIdTable]";
        DbParameter[] parameters = { parameter };
        var values = new List<Estimate_User_TasksValues>();
        Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, values, Estimate_User_TasksValues.EstimateDBRead);
        var users = CreateUserDictionary(ReadUsers());
        var result = new SecurityEstimateUserPermissionsEntityCollection { ItemsList = { Capacity = values.Count } };
        foreach (Estimate_User_TasksValues value in values)
        {
          // Each row must match both a known user name and one of the requested estimates; rows
          // failing either lookup are skipped.
          if (users.TryGetValue(value.UserName, out SecurityUserEntity user) &&
              connectionInfoMap.TryGetValue(value.EstimateId, out EstimateConnectionInfo connectionInfo))
          {
            var entity = new SecurityEstimateUserPermissionsEntity(value, EntityState.Unchanged)
            {
              ConnectionInfo = ConnectionInfo,
              ReadOptions = ReadOptions,
              EstimateConnectionInfo = connectionInfo,
              User = user,
            };
            result.Add(entity);
          }
        }
        return result;
      });
    }

    /// <summary>
    /// Filters by both estimates and user names in one call with two table-valued parameters. A
    /// null or empty argument on either side returns an empty collection before any database
    /// access.
    /// </summary>
    public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(
      IEnumerable<EstimateConnectionInfo> connectionInfos,
      IEnumerable<string> users)
    {
      if (users is null || connectionInfos is null)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      // Names are deduplicated without regard to case, so passing "ann" and "ANN" keeps only the
      // first, and one row is sent for it.
      var userNameSet = new HashSet<string>(users, StringComparer.OrdinalIgnoreCase);
      if (userNameSet.Count == 0)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      var connectionInfoMap = new Dictionary<int, EstimateConnectionInfo>();
      foreach (var connectionInfo in connectionInfos)
      {
        if (!connectionInfoMap.ContainsKey(connectionInfo.Identity))
        {
          connectionInfoMap.Add(connectionInfo.Identity, connectionInfo);
        }
      }
      if (connectionInfoMap.Count == 0)
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      // Both tables are built in memory, passed as structured parameters, and disposed when the
      // block ends, including on the early return.
      using (var table = new DataTable())
      using (var userTable = new DataTable())
      {
        // The invariant locale keeps the table's string comparisons and formatting from depending
        // on the thread culture.
        table.Locale = CultureInfo.InvariantCulture;
        // One non-null int column named Id, one row per distinct estimate Identity.
        table.Columns.Add(new DataColumn("Id", typeof(int)) { AllowDBNull = false });
        table.MinimumCapacity = connectionInfoMap.Count;
        foreach (var connectionInfoPair in connectionInfoMap)
        {
          table.Rows.Add(new object[] { connectionInfoPair.Key });
        }
        userTable.Locale = CultureInfo.InvariantCulture;
        // Names longer than 128 characters are rejected by the DataTable when the row is added,
        // before any database call.
        userTable.Columns.Add(new DataColumn("Name", typeof(string)) { AllowDBNull = false, MaxLength = 128 });
        userTable.MinimumCapacity = userNameSet.Count;
        foreach (string nameValue in userNameSet)
        {
          // Names are sent upper-cased with invariant rules, so the procedure receives one
          // canonical casing regardless of the caller's input.
          userTable.Rows.Add(new object[] { nameValue != null ? nameValue.ToUpperInvariant() : null });
        }
        const string StoredProcedureName = "[Security].[Estimate_User_Tasks_SELECT_ByEstimateIdUserIdTable]";
        // The parameter names UserIdTable and EstimateIdTable must match the procedure's
        // table-valued parameters; the user table holds names, not ids.
        DbParameter[] parameters = {
          Helper.CreateStructuredParameter("UserIdTable", userTable),
          Helper.CreateStructuredParameter("EstimateIdTable", table),
        };
        var values = new List<Estimate_User_TasksValues>();
        Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, values, Estimate_User_TasksValues.EstimateDBRead);
        // Returning here skips the ReadUsers round trip when nothing matched.
        if (values.Count == 0)
        {
          return new SecurityEstimateUserPermissionsEntityCollection();
        }
        // Names are matched without regard to case, so upper-casing the sent names does not stop
        // the rows from joining back to user entities.
        var usersByName = CreateUserDictionary(ReadUsers());
        var result = new SecurityEstimateUserPermissionsEntityCollection { ItemsList = { Capacity = values.Count } };
        foreach (Estimate_User_TasksValues value in values)
        {
          if (usersByName.TryGetValue(value.UserName, out SecurityUserEntity user) &&
              connectionInfoMap.TryGetValue(value.EstimateId, out EstimateConnectionInfo connectionInfo))
          {
            var entity = new SecurityEstimateUserPermissionsEntity(value, EntityState.Unchanged)
            {
              ConnectionInfo = ConnectionInfo,
              ReadOptions = ReadOptions,
              EstimateConnectionInfo = connectionInfo,
              User = user,
            };
            result.Add(entity);
          }
        }
        return result;
      }
    }

    /// <summary>
    /// Empty when the user is null or has no name. Rows are joined to estimate infos, not users,
    /// because every row belongs to this one user.
    /// </summary>
    public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions(SecurityUserEntity user)
    {
      if (string.IsNullOrEmpty(user?.Name))
      {
        return new SecurityEstimateUserPermissionsEntityCollection();
      }
      const string StoredProcedureName = "[Security].[Estimate_User_Tasks_SELECT_ByUserName]";
      // Sent with an explicit size of 128, the same limit the name table uses in the combined
      // overload.
      DbParameter[] parameters = { Helper.CreateParameter("UserName", user.Name, 128) };
      var values = new List<Estimate_User_TasksValues>();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, parameters, values, Estimate_User_TasksValues.EstimateDBRead);
      // Looks up infos only for the estimate ids present in the rows, through a separate estimate
      // service strategy.
      var estimates = ReadEstimateInfos(values);
      var result = new SecurityEstimateUserPermissionsEntityCollection { ItemsList = { Capacity = values.Count } };
      foreach (Estimate_User_TasksValues value in values)
      {
        if (estimates.TryGetValue(value.EstimateId, out EstimateInfo estimate))
        {
          // User is the caller's instance, not one re-read from the database. Rows for estimates
          // with no info are dropped.
          var entity = new SecurityEstimateUserPermissionsEntity(value, EntityState.Unchanged)
          {
            ConnectionInfo = ConnectionInfo,
            ReadOptions = ReadOptions,
            EstimateConnectionInfo = estimate.ConnectionInfo,
            User = user,
          };
          result.Add(entity);
        }
      }
      return result;
    }

    /// <summary>
    /// Returns null, not an empty entity, for an invalid estimate or unnamed user. Otherwise it
    /// reads every permission for the estimate and keeps the first whose User equals the given
    /// user, which is also null when none match.
    /// </summary>
    public SecurityEstimateUserPermissionsEntity ReadEstimateUserPermissions(EstimateConnectionInfo connectionInfo, SecurityUserEntity user)
    {
      if ((ConnectionInfo)connectionInfo == null ||
          !connectionInfo.IsValid ||
          string.IsNullOrEmpty(user?.Name))
      {
        return null;
      }
      // Matching relies on SecurityUserEntity.Equals against users from a fresh ReadUsers call, so
      // the result depends on how that type defines equality.
      return ReadEstimateUserPermissions(connectionInfo).FirstOrDefault(p => p.User.Equals(user));
    }

    /// <summary>
    /// Reads every permission row in the database, then joins each row to both an estimate info and
    /// a user; a row missing either is left out.
    /// </summary>
    public SecurityEstimateUserPermissionsEntityCollection ReadEstimateUserPermissions()
    {
      const string StoredProcedureName = "[Security].[Estimate_User_Tasks_SELECT]";
      var values = new List<Estimate_User_TasksValues>();
      Helper.ReadMultipleFromStoredProcedure(StoredProcedureName, null, values, Estimate_User_TasksValues.EstimateDBRead);
      var estimates = ReadEstimateInfos(values);
      var users = CreateUserDictionary(ReadUsers());
      var result = new SecurityEstimateUserPermissionsEntityCollection { ItemsList = { Capacity = values.Count } };
      foreach (Estimate_User_TasksValues value in values)
      {
        if (estimates.TryGetValue(value.EstimateId, out EstimateInfo estimate) &&
            users.TryGetValue(value.UserName, out SecurityUserEntity user))
        {
          var entity = new SecurityEstimateUserPermissionsEntity(value, EntityState.Unchanged)
          {
            ConnectionInfo = ConnectionInfo,
            ReadOptions = ReadOptions,
            EstimateConnectionInfo = estimate.ConnectionInfo,
            User = user,
          };
          result.Add(entity);
        }
      }
      return result;
    }

    /// <summary>
    /// Reads at most one user row from a parameterless procedure and maps it with the same reader
    /// used by ReadUsers.
    /// </summary>
    public SecurityUserEntity ReadCurrentUser()
    {
      const string StoredProcedureName = "[Security].[User_SELECT_CurrentUser]";
      return Helper.ReadSingleFromStoredProcedure(StoredProcedureName, null, ReadUserEntity);
    }

    /// <summary>
    /// Builds the name lookup used to join permission rows to users, comparing names ordinally
    /// without regard to case.
    /// </summary>
    private static IDictionary<string, SecurityUserEntity> CreateUserDictionary(
      SecurityUserEntityCollection users)
    {
      var result = new Dictionary<string, SecurityUserEntity>(StringComparer.OrdinalIgnoreCase);
      foreach (var user in users)
      {
        // When two users' names differ only by case, the first in the collection wins and the
        // later one can never be matched by name.
        if (!result.ContainsKey(user.Name))
        {
          result.Add(user.Name, user);
        }
      }
      return result;
    }

    /// <summary>
    /// Maps estimate Identity to its EstimateInfo for the permission readers.
    /// </summary>
    private Dictionary<int, EstimateInfo> ReadEstimateInfos(IEnumerable<Estimate_User_TasksValues> values)
    {
      // Duplicates collapse here, so ten rows for two estimates request just two infos.
      var estimateIdSet = values.Select(v => v.EstimateId).ToHashSet();
      // The factory builds a separate estimate service strategy on this strategy's own connection
      // info, with null as its second argument.
      var service = ServiceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo, null);
      var estimates = service.ReadEstimatesInfo(estimateIdSet);
      // Keyed by ConnectionInfo.Identity, which is the same integer as EstimateId in the
      // permission rows.
      return estimates.ToDictionarySetCapacity(i => i.ConnectionInfo.Identity);
    }

    #region Helper Methods

    /// <summary>
    /// Maps one data record to an Unchanged feature entity. It is stamped with this strategy's
    /// connection info and read options, like every entity built here.
    /// </summary>
    private SecurityFeatureEntity ReadFeatureEntity(IDataRecord reader)
    {
      return new SecurityFeatureEntity(FeatureValues.EstimateDBRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions,
      };
    }

    /// <summary>
    /// Same mapping as ReadFeatureEntity, for role rows.
    /// </summary>
    private SecurityRoleEntity ReadRoleEntity(IDataRecord reader)
    {
      return new SecurityRoleEntity(RoleValues.EstimateDBRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions,
      };
    }

    /// <summary>
    /// Same mapping, for user rows; shared by ReadUsers and ReadCurrentUser.
    /// </summary>
    private SecurityUserEntity ReadUserEntity(IDataRecord reader)
    {
      return new SecurityUserEntity(UserValues.EstimateDBRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions,
      };
    }

    #endregion

    #endregion

    #region Nested Types

    /// <summary>
    /// Writes permission entities. Inserts and updates go through one bulk upsert procedure that
    /// returns new identities, and deletes go through a bulk delete procedure. Their Id is an int,
    /// unlike the Guid keys of the other policies.
    /// </summary>
    internal sealed class SecurityEstimateUserPermissionsEntityWriterPolicy : SqlEntityWriterPolicy<SecurityEstimateUserPermissionsEntity>
    {
      public override void DeleteEntities(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Delegates to the base bulk delete, selecting each entity's int Id and capping batches at
        // DefaultMaximumInsertOrUpdateBatchSize.
        DeleteEntities(
          helper,
          transaction,
          entitiesInfo,
          e => e.Id,
          "[Security].[Estimate_User_Tasks_BulkDelete]",
          5,
          DefaultMaximumInsertOrUpdateBatchSize);
      }

      /// <summary>
      /// Copies the pending entities into a DataTable and, if any exist, sends it in one upsert.
      /// The transaction is passed through without a null check.
      /// </summary>
      public override void InsertOrUpdateEntities(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        IDictionary<Type, ISet<EntityWriteInfo>> allEntities,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entitiesInfo == null)
        {
          throw new ArgumentNullException(nameof(entitiesInfo));
        }
        using (var table = new DataTable())
        {
          table.Locale = CultureInfo.InvariantCulture;
          // The list index of each entity must equal its row index in the table.
          // ExecuteInsertOrUpdateBulk uses that index to write returned identities back.
          var entities = new List<SecurityEstimateUserPermissionsEntity>(entitiesInfo.Count);

          // Populate the DataTable and the list of entities in one pass.
          SetupForExecuteInsertOrUpdate(context, entitiesInfo, table, entities);

          // Nothing is AddPending or Modified, so no procedure call is made.
          if (table.Rows.Count == 0)
          {
            return;
          }

          // Perform the insert / update with the pre-populated DataTable.
          ExecuteInsertOrUpdateBulk(helper, transaction, table, entities);
        }
      }

      internal override void InsertOrUpdate(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityEstimateUserPermissionsEntity entity)
      {
        if (context == null)
        {
          throw new ArgumentNullException(nameof(context));
        }
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (transaction == null)
        {
          throw new ArgumentNullException(nameof(transaction));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND This is not yet tested.
        throw new NotSupportedException();
      }

      /// <summary>
      /// Deletes one permission row by Id. An Id of zero or less, which a saved row never has,
      /// makes this do nothing. The procedure also receives the helper's estimate id parameter.
      /// </summary>
      protected override void Delete(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityEstimateUserPermissionsEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND It would be better to call a VOID DeleteOrThrow method.
        //   We prefer to throw our own exception(s) when possible.
        if (entity.Id > 0)
        {
          const string StoredProcedure = "[Security].[Estimate_User_Tasks_Delete]";
          DbParameter[] parameters = {
            helper.CreateEstimateIdParameter(),
            helper.CreateParameter("Id", entity.Id)
          };
          helper.ExecuteNonReaderStoredProcedure(transaction, StoredProcedure, parameters);
        }
      }

      /// <summary>
      /// Adds columns from the value type's table-valued parameter definition, then one row per
      /// AddPending or Modified entity. Unchanged and other states are skipped.
      /// </summary>
      private static void SetupForExecuteInsertOrUpdate(
        EntityWriteContext context,
        ICollection<EntityWriteInfo> entitiesInfo,
        DataTable table,
        ICollection<SecurityEstimateUserPermissionsEntity> entities)
      {
        table.Columns.AddRange(Estimate_User_TasksValues.EstimateDBCreateTableValuedParameterColumns());
        // Pre-sizes the table with a first pass that counts only the entities that will be
        // written.
        table.MinimumCapacity = entitiesInfo.Count(e => e.Entity.EntityStateNoUpdate == EntityState.AddPending ||
                                                        e.Entity.EntityStateNoUpdate == EntityState.Modified);
        foreach (var entityInfo in entitiesInfo)
        {
          var entity = (SecurityEstimateUserPermissionsEntity)entityInfo.Entity;
          var entityState = entity.EntityStateNoUpdate;

          // Only add records with modified state.
          if (entityState == EntityState.AddPending ||
              entityState == EntityState.Modified)
          {
            // BeforeInsertOrUpdate runs before the row is built, so any values it sets are
            // included in the upsert.
            entity.BeforeInsertOrUpdate(context);
            // The current row count, read before the add, becomes the row's source index. For
            // states Modified, Unchanged and AddPending, the first and third entities get indexes
            // 0 and 1, matching their positions in the entities list.
            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(table.Rows.Count, table.Rows);
            entities.Add(entity);
          }
        }
      }

      /// <summary>
      /// The upsert procedure returns one row per written record: column 0 is the source index and
      /// column 1 the identity. Continuing the example, a returned row (1, 42) sets the third
      /// original entity's Id to 42.
      /// </summary>
      private static void ExecuteInsertOrUpdateBulk(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        DataTable table,
        IReadOnlyList<SecurityEstimateUserPermissionsEntity> entities)
      {
        const string StoredProcedureName = "[Security].[Estimate_User_Tasks_BulkUpsert]";
        DbParameter[] parameters = { helper.CreateStructuredParameter("InputTable", table) };
        helper.ExecuteCommand(
          transaction,
          StoredProcedureName,
          CommandType.StoredProcedure,
          parameters,
          command =>
          {
            using (var reader = command.ExecuteReader())
            {
              while (reader.Read())
              {
                // Both columns are read with GetInt32, so the procedure must return them as int.
                // An index outside the list throws ArgumentOutOfRangeException.
                int sourceIndex = reader.GetInt32(0);
                var entity = entities[sourceIndex];
                int identityValue = reader.GetInt32(1);
                entity.Id = identityValue;
              }
            }
            // The return value of ExecuteCommand is not used; the results are applied to the
            // entities inside the reader loop.
            return 0;
          });
      }
    }

    /// <summary>
    /// Writes roles one at a time with separate insert and update procedures, keyed by Guid.
    /// </summary>
    internal sealed class SecurityRoleEntityWriterPolicy : SqlEntityWriterPolicy<SecurityRoleEntity>
    {
      internal override void InsertOrUpdate(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }

        // Runs before the insert or update decision and before ids are assigned, so it sees the
        // entity as the caller left it.
        entity.BeforeInsertOrUpdate(context);

        // Only AddPending inserts; any other state reaching this method is sent as an update.
        bool isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
        string storedProcedureName = isInsert
          ? "[Security].[Role_INSERT]"
          : "[Security].[Role_UPDATE]";
        // A new Guid is assigned only when the Id is empty. An update for an entity that never had
        // an Id therefore targets a fresh Guid, matches no row, and fails at the row-count check.
        entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
        // Roles also need a non-empty GlobalRowIdentifier, which is generated the same way when
        // missing.
        entity.CurrentValues.GlobalRowIdentifier = entity.CurrentValues.GlobalRowIdentifier == Guid.Empty ? Guid.NewGuid() : entity.CurrentValues.GlobalRowIdentifier;
        // Parameters are built after the Guids are set, so they carry the assigned values.
        var parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert);
        int result = helper.ExecuteCommand(
          transaction,
          storedProcedureName,
          CommandType.StoredProcedure,
          parameters,
          command => command.ExecuteNonQuery());
        // Only updates are checked: zero affected rows means no row had this Id, reported through
        // CreateEntityDeletedException. The insert row count is not inspected.
        if (!isInsert && result < 1)
        {
          throw CreateEntityDeletedException(entity);
        }
      }

      /// <summary>
      /// Deletes by Guid; an empty Id means the role was never saved, so no call is made.
      /// </summary>
      protected override void Delete(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND It would be better to call a VOID DeleteOrThrow method.
        //   We prefer to throw our own exception(s) when possible.
        if (entity.Id != Guid.Empty)
        {
          // >= SQL 2008
          const string StoredProcedure = "[Security].[Role_DELETE]";
          DbParameter[] parameters = { helper.CreateParameter("ID", entity.Id) };
          helper.ExecuteNonReaderStoredProcedure(transaction, StoredProcedure, parameters);
        }
      }
    }

    /// <summary>
    /// Same insert, update and delete shape as the role policy, but users have no
    /// GlobalRowIdentifier to fill in.
    /// </summary>
    internal sealed class SecurityUserEntityWriterPolicy : SqlEntityWriterPolicy<SecurityUserEntity>
    {
      internal override void InsertOrUpdate(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityUserEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }

        entity.BeforeInsertOrUpdate(context);

        bool isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
        string storedProcedureName = isInsert
          ? "[Security].[User_INSERT]"
          : "[Security].[User_UPDATE]";
        // Fills an empty Id before building parameters; an update with an empty Id therefore
        // matches nothing and throws below.
        entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
        var parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert);
        int result = helper.ExecuteCommand(
          transaction,
          storedProcedureName,
          CommandType.StoredProcedure,
          parameters,
          command => command.ExecuteNonQuery());
        // An update affecting no rows is reported through CreateEntityDeletedException; inserts
        // are not checked.
        if (!isInsert && result < 1)
        {
          throw CreateEntityDeletedException(entity);
        }
      }

      /// <summary>
      /// Skips the delete call when the Id is empty.
      /// </summary>
      protected override void Delete(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityUserEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND It would be better to call a VOID DeleteOrThrow method.
        //   We prefer to throw our own exception(s) when possible.
        if (entity.Id != Guid.Empty)
        {
          // >= SQL 2008
          const string StoredProcedure = "[Security].[User_DELETE]";
          DbParameter[] parameters = { helper.CreateParameter("ID", entity.Id) };
          helper.ExecuteNonReaderStoredProcedure(transaction, StoredProcedure, parameters);
        }
      }
    }

    /// <summary>
    /// Role-feature links follow the same Guid-keyed insert, update and delete pattern, with an
    /// update that touches no row reported through CreateEntityDeletedException.
    /// </summary>
    internal sealed class SecurityRoleFeatureRelationEntityWriterPolicy : SqlEntityWriterPolicy<SecurityRoleFeatureRelationEntity>
    {
      internal override void InsertOrUpdate(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleFeatureRelationEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }

        entity.BeforeInsertOrUpdate(context);

        bool isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
        string storedProcedureName = isInsert
          ? "[Security].[Role_Feature_INSERT]"
          : "[Security].[Role_Feature_UPDATE]";
        entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
        var parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert);
        int result = helper.ExecuteCommand(
          transaction,
          storedProcedureName,
          CommandType.StoredProcedure,
          parameters,
          command => command.ExecuteNonQuery());
        if (!isInsert && result < 1)
        {
          throw CreateEntityDeletedException(entity);
        }
      }

      protected override void Delete(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleFeatureRelationEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND It would be better to call a VOID DeleteOrThrow method.
        //   We prefer to throw our own exception(s) when possible.
        if (entity.Id != Guid.Empty)
        {
          // >= SQL 2008
          const string StoredProcedure = "[Security].[Role_Feature_DELETE]";
          DbParameter[] parameters = { helper.CreateParameter("ID", entity.Id) };
          helper.ExecuteNonReaderStoredProcedure(transaction, StoredProcedure, parameters);
        }
      }
    }

    /// <summary>
    /// Role-user links follow the same Guid-keyed pattern as role-feature links, using the
    /// Role_User procedures.
    /// </summary>
    internal sealed class SecurityRoleUserRelationEntityWriterPolicy : SqlEntityWriterPolicy<SecurityRoleUserRelationEntity>
    {
      internal override void InsertOrUpdate(
        EntityWriteContext context,
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleUserRelationEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }

        entity.BeforeInsertOrUpdate(context);

        bool isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
        string storedProcedureName = isInsert
          ? "[Security].[Role_User_INSERT]"
          : "[Security].[Role_User_UPDATE]";
        entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
        var parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert);
        int result = helper.ExecuteCommand(
          transaction,
          storedProcedureName,
          CommandType.StoredProcedure,
          parameters,
          command => command.ExecuteNonQuery());
        if (!isInsert && result < 1)
        {
          throw CreateEntityDeletedException(entity);
        }
      }

      protected override void Delete(
        SqlCrudHelper helper,
        SqlTransaction transaction,
        SecurityRoleUserRelationEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new ArgumentNullException(nameof(entity));
        }
        // WORKAROUND It would be better to call a VOID DeleteOrThrow method.
        //   We prefer to throw our own exception(s) when possible.
        if (entity.Id != Guid.Empty)
        {
          // >= SQL 2008
          const string StoredProcedure = "[Security].[Role_User_DELETE]";
          DbParameter[] parameters = { helper.CreateParameter("ID", entity.Id) };
          helper.ExecuteNonReaderStoredProcedure(transaction, StoredProcedure, parameters);
        }
      }
    }

    #endregion
  }
}
