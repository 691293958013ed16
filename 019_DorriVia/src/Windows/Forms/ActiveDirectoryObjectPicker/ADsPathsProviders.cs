#region Using directives

using System;

#endregion

namespace DorriVia.Windows.Forms.ActiveDirectoryObjectPicker;

/// <summary>
/// Defines the providers whose paths are offered by the object picker.
/// </summary>
[Flags]
public enum ADsPathsProviders
{
  /// <summary>
  /// Flag values combine bitwise. Value 1 is not used.
  /// </summary>
  Default = 0,
  WinNT = 2,
  LDAP = 4,
  GC = 8,
  SIDPath = 16,
  DownlevelBuiltinPath = 32,

  /// <summary>
  /// Same value as DownlevelBuiltinPath, kept for the misspelled name, so both names give the same
  /// flag.
  /// </summary>
  [Obsolete("Use DownlevelBuiltinPath instead.")]
  DownlevelBuildinPath = 32,
}
