namespace DorriVia.DirectoryServices.AccountManagement;

/// <summary>
/// Defines the scheme and schema class names used in directory paths.
/// </summary>
internal static class ActiveDirectoryNames
{
  /// <summary>
  /// Names are lower case, so comparisons against path schemes must ignore case.
  /// </summary>
  internal const string LdapSchemeName = "ldap";
  internal const string LdapsSchemeName = "ldaps";
  internal const string WinNTSchemeName = "winnt";
  internal const string GCSchemeName = "gc";
  internal const string UserSchemaClassName = "user";
}

/// <summary>
/// Describes the provider prefix of a directory path.
/// </summary>
internal enum ActiveDirectoryPathPrefix
{
  /// <summary>
  /// The numeric values are fixed, and None is zero.
  /// </summary>
  None = 0,
  WinNT = 1,
  Ldap = 2,
  Ldaps = 3,
  Iis = 4,
}
