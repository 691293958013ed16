using System.ComponentModel;

using DorriVia.DataAccess;

namespace DorriVia.SqlClient;

/// <summary>
/// Describes the conditions that cause naming conflicts in database objects.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum SqlDBNameError
{
  /// <summary>
  /// Database name was not specified.
  /// </summary>
  NameNullOrEmpty,

  /// <summary>
  /// Database name exceeds maximum length.
  /// </summary>
  NameTooLong,

  /// <summary>
  /// One or more control characters were found in the name.
  /// </summary>
  InvalidCharacters,

  /// <summary>
  /// One or more embedded whitespace characters were found in the name.
  /// </summary>
  EmbeddedWhiteSpace,

  /// <summary>
  /// The name matches the name of an SQL keyword.
  /// </summary>
  MatchesSqlKeyword,
}
