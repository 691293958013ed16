/*
 * Declares the Netapi32 calls that report whether and how the computer is joined to a workgroup or
 * domain. NetGetJoinInformation returns the name in a system-allocated buffer, which must be
 * released with NetApiBufferFree once the name has been read.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;

#endregion

namespace DorriVia.DirectoryServices.AccountManagement;

internal static class SafeNativeMethods
{
  [DllImport("Netapi32.dll", EntryPoint = "NetGetJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
  public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

  [DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree", CharSet = CharSet.Unicode, SetLastError = true)]
  public static extern int NetApiBufferFree(IntPtr buffer);

  /// <summary>
  /// Describes how a computer is joined to a network.
  /// </summary>
  public enum NetJoinStatus
  {
    NetSetupUnknownStatus = 0,
    NetSetupUnjoined = 1,
    NetSetupWorkgroupName = 2,
    NetSetupDomainName = 3,
  }
}
