namespace DorriVia.Messaging;

/// <summary>
/// Describes the kind of SqlError.
/// </summary>
internal enum SqlErrorCategory
{

  #region Members

  /// <summary>
  /// Values follow declaration order from zero, so inserting a member renumbers every later one.
  /// </summary>
  Warning,

  OpenDatabase,

  OpenEstimate,

  Error,

  UnhandledException,
  #endregion

}
