/*
 * Mirrors native structures used by the directory object picker and by clipboard format
 * descriptions. Sequential layout keeps fields in declaration order so they line up with the
 * native definitions, and LPWStr fields marshal as pointers to UTF-16 strings.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;

#endregion

namespace DorriVia.Windows.Forms.ActiveDirectoryObjectPicker;

[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct DSOP_SCOPE_INIT_INFO
{
  /// <summary>
  /// Native code expects cbSize to hold the marshalled size of this structure, as given by
  /// Marshal.SizeOf.
  /// </summary>
  public uint cbSize;
  public uint flType;
  public uint flScope;
  public DSOP_FILTER_FLAGS FilterFlags;
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzDcName;
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzADsPath;
  public uint hr;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct DS_SELECTION
{
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzName;
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzADsPath;
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzClass;
  [MarshalAs(UnmanagedType.LPWStr)]
  public string pwzUPN;
  public IntPtr pvarFetchedAttributes;
  public uint flScopeType;
}

/// <summary>
/// The values are distinct powers of two.
/// </summary>
internal enum DVASPECT
{
  DVASPECT_CONTENT = 1,
  DVASPECT_THUMBNAIL = 2,
  DVASPECT_ICON = 4,
  DVASPECT_DOCPRINT = 8,
}

/// <summary>
/// Without a StructLayout attribute, a C# struct still gets sequential layout by default.
/// </summary>
internal struct FORMATETC
{
  public int cfFormat;
  public IntPtr ptd;
  public uint dwAspect;
  public int lindex;
  public uint tymed;
}
