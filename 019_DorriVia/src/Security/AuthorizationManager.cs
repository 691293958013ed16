#region Using Directives



#endregion


namespace DorriVia.Security
{
  #region Imports

  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;

  using Data;
  using Database;
  using DorriVia.Data.SqlClient;

  #endregion


  /// <summary>
  /// Allows checks to be performed for the current user.
  /// </summary>
  internal static class AuthorizationManager
  {
    #region Static Fields

    #endregion


    /// <summary>
    /// Process-wide cache of the current user's feature rights and admin flag. Null means not
    /// loaded yet. ReadAll replaces it as a whole and ClearCache resets it.
    /// </summary>
    private static SecurityInfo securityInfo;

    #region Methods

    /// <summary>
    /// Checks to see if the user is a DorriVia Admin
    /// </summary>
    /// <param name="connectionInfo">Connection information.</param>
    /// <returns>True if the current user is a DorriVia Admin.</returns>
    public static bool IsCurrentUserAdmin(EstimateDBConnectionInfo connectionInfo)
    {
      if (securityInfo == null)
      {
        ReadAll(connectionInfo);
      }

      // ClearCache on another thread can null the field after ReadAll sets it, so a null here
      // yields false.
      return securityInfo?.IsCurrentUserAdmin ?? false;
    }

    /// <summary>
    /// Clears the security cache
    /// </summary>
    public static void ClearCache()
    {
      securityInfo = null;
    }

    /// <summary>
    /// Reads both the security features and user admin bool
    /// </summary>
    public static void ReadAll(EstimateDBConnectionInfo connectionInfo)
    {
      connectionInfo.Validate();

      // Receives the feature GUIDs the current user may execute, as returned by the stored
      // procedure.
      var ids = new HashSet<System.Guid>();
      var sqlHelper = new SqlCrudHelper(connectionInfo);

      sqlHelper.ReadMultipleFromStoredProcedure("[Security].[Feature_SelectGriByCurrentUser]",
                                                null,
                                                ids,
                                                reader => reader.GetGuid(0));

      var dict = new ConcurrentDictionary<string, bool>();

      // Only codes listed in SecuredFeatures.FeatureCodes are preloaded. Each must parse as a
      // Guid, or the constructor throws and nothing is cached.
      foreach (var featureCode in SecuredFeatures.FeatureCodes)
      {
        var featureGuid = new Guid(featureCode);
        var contains = ids.Contains(featureGuid);
        // Keys stay as the listed text, and lookups match exactly. The Guid overload of
        // IsAuthorizedTo passes Guid.ToString() (lowercase, hyphenated), so a differently cased
        // code misses here and falls back to SQL.
        dict.TryAdd(featureCode, contains);
      }

      var isAdmin = SqlUtilities.IsUserSageAdmin(connectionInfo);
      // Assigned only after the dictionary is complete, so readers never see a half-filled cache.
      securityInfo = new SecurityInfo(dict, isAdmin);
    }

    #endregion

    /// <summary>
    /// Will test whether the current user has edit permission on the given estimate.
    /// </summary>
    /// <param name="connectionInfo">Connection information to be used during the security check.</param>
    /// <param name="estimateId">The local database ID of the estimate being tested.</param>
    /// <returns>The level of access the current user has to the estimate.</returns>
    public static EstimateSecurityLevel IsAuthorizedToEstimate(EstimateDBConnectionInfo connectionInfo, int estimateId)
    {
      if (connectionInfo == null)
      {
        return EstimateSecurityLevel.NoAccess;
      }

      // Zero or negative ids are rejected without touching the database.
      if (estimateId <= 0)
      {
        return EstimateSecurityLevel.NoAccess;
      }

      connectionInfo.Validate();

      // Identity carries the estimate id that CreateEstimateIdParameter binds as @EstimateId.
      var estimateInfo = new EstimateConnectionInfo(connectionInfo) { Identity = estimateId };
      var helper = new SqlCrudHelper(estimateInfo);
      DbParameter[] parameters = new[] { helper.CreateEstimateIdParameter() };

      // Edit is checked first, and view is queried only when edit is false. Both commands share
      // one parameter array, and the casts throw if a function returns NULL.
      if ((bool)helper.ReadScalarFromCommandText("SELECT [Security].[CanUserEditEstimate](@EstimateId);", parameters))
      {
        return EstimateSecurityLevel.Edit;
      }

      if ((bool)helper.ReadScalarFromCommandText("SELECT [Security].[CanUserViewEstimate](@EstimateId);", parameters))
      {
        return EstimateSecurityLevel.ReadOnly;
      }

      return EstimateSecurityLevel.NoAccess;
    }

    /// <summary>
    /// Checks whether the user is authorized to execute a specific security feature. This method
    /// will only read from the cache of information so a full server round trip is not required.
    /// </summary>
    public static bool IsAuthorizedTo(EstimateDBConnectionInfo connectionInfo, System.Guid featureId)
    {
      return IsAuthorizedTo(connectionInfo, featureId.ToString());
    }

    /// <summary>
    /// Checks whether the user is authorized to execute a specific security feature. This method
    /// will only read from the cache of information so a full server round trip is not required.
    /// </summary>
    public static bool IsAuthorizedTo<T>(EstimateDBConnectionInfo connectionInfo) where T : ISecuredFeature, new()
    {
      // An invalid connection gives false here instead of letting Validate throw later.
      if (connectionInfo == null || connectionInfo.IsValid == false)
      {
        return false;
      }

      var securedFeature = new T();
      return IsAuthorizedTo(connectionInfo, securedFeature.FeatureCode);
    }

    /// <summary>
    /// Checks the given user rather than the current one. It always queries and never touches the
    /// cache.
    /// </summary>
    public static bool IsUserAuthorizedTo<T>(Guid userId, EstimateDBConnectionInfo connectionInfo) where T : ISecuredFeature, new()
    {
      if (connectionInfo == null || connectionInfo.IsValid == false)
      {
        return false;
      }

      var securedFeature = new T();
      return IsUserAuthorizedTo(userId, connectionInfo, securedFeature.FeatureCode);
    }


    /// <summary>
    /// Checks whether the user is authorized to execute a specific security feature. This method
    /// will always perform a query to the DorriVia Database.
    /// </summary>
    public static bool IsAuthorizedToNoCache<T>(EstimateDBConnectionInfo connectionInfo) where T : ISecuredFeature, new()
    {
      if (connectionInfo == null || connectionInfo.IsValid == false)
      {
        return false;
      }

      var securedFeature = new T();
      return IsAuthorizedSqlCheck(connectionInfo, securedFeature.FeatureCode);
    }

    /// <summary>
    /// Live query. The result is returned but not cached here.
    /// </summary>
    private static bool IsAuthorizedSqlCheck(EstimateDBConnectionInfo connectionInfo, string featureId)
    {
      connectionInfo.Validate();
      var helper = new SqlCrudHelper(connectionInfo);

      DbParameter[] parameters =
      {
        helper.CreateParameter("feature", featureId)
      };

      return (bool)helper.ReadScalarFromCommandText("SELECT [Security].[CanUserExecuteFeature](@feature)", parameters);
    }

    private static bool IsUserAuthorizedTo(Guid userId, EstimateDBConnectionInfo connectionInfo, string featureId)
    {
      connectionInfo.Validate();
      var helper = new SqlCrudHelper(connectionInfo);

      DbParameter[] parameters =
      {
        helper.CreateParameter("user", userId),
        helper.CreateParameter("feature", featureId)
      };

      return (bool)helper.ReadScalarFromCommandText("SELECT [Security].[CanUserIdExecuteFeature](@user, @feature)", parameters);
    }

    private static bool IsAuthorizedTo(EstimateDBConnectionInfo connectionInfo, string featureId)
    {
      // Works on a local copy so a concurrent ClearCache cannot null the reference between the
      // checks below.
      var info = securityInfo;

      if (info == null)
      {
        ReadAll(connectionInfo);
        info = securityInfo;
      }

      if (info == null)
      {
        return false;
      }

      if (info.SecurityFeatures.TryGetValue(featureId, out bool isAuthorized))
      {
        return isAuthorized;
      }

      // We don't have the feature in our cache. Default to an SQL check and then add
      // the result to the cache.
      isAuthorized = IsAuthorizedSqlCheck(connectionInfo, featureId);
      // Codes outside FeatureCodes are cached on first use and kept until the cache is cleared or
      // reloaded. TryAdd leaves any value another thread stored first.
      info.SecurityFeatures.TryAdd(featureId, isAuthorized);
      return isAuthorized;
    }

    #region Nested Types

    /// <summary>
    /// Snapshot of rights. The admin flag is fixed, but the dictionary can still grow after
    /// construction.
    /// </summary>
    private sealed class SecurityInfo
    {
      #region Constructors

      internal SecurityInfo(ConcurrentDictionary<string, bool> securityFeatures, bool isCurrentUserAdmin)
      {
        SecurityFeatures = securityFeatures ?? throw new ArgumentNullException(nameof(securityFeatures));
        IsCurrentUserAdmin = isCurrentUserAdmin;
      }
      #endregion


      #region Properties

      internal ConcurrentDictionary<string, bool> SecurityFeatures { get; }

      internal bool IsCurrentUserAdmin { get; }
      #endregion
    }

    #endregion
  }
}
