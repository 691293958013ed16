#region Using directives


using DorriVia.Data;
using DorriVia.Properties;

#endregion

namespace DorriVia.Security;

/// <summary>
/// Members run from least to most access, so NoAccess is zero and is the default of an
/// uninitialized value.
/// </summary>
internal enum EstimateSecurityLevel
{
  /// <summary>
  /// Current user does not have permission to view or modify the object.
  /// </summary>
  NoAccess,

  /// <summary>
  /// Current user can view the object but cannot modify it.
  /// </summary>
  ReadOnly,

  /// <summary>
  /// Current user can view and modify the object.
  /// </summary>
  Edit,
}

/// <summary>
/// Implemented by features that are checked by a code string.
/// </summary>
internal interface ISecuredFeature
{
  /// <summary>
  /// Code that identifies the feature when its permissions are checked.
  /// </summary>
  string FeatureCode { get; }
}
