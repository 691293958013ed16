/*
 * P/Invoke declarations for sequential GUID creation and two exports of EstTools.dll.
 */
using System;
using System.Runtime.InteropServices;

namespace DorriVia
{
  internal static class SafeNativeMethods
  {
    /// <summary>
    /// Returns an RPC status where zero means success; SetLastError lets callers read
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("rpcrt4.dll", CallingConvention = CallingConvention.Winapi, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.I4)]
    public static extern int UuidCreateSequential([Out] out Guid guid);

    /// <summary>
    /// The caller allocates the unmanaged buffer, keeps it large enough for what the native export
    /// writes, and frees it afterwards.
    /// </summary>
    [DllImport("EstTools.dll", EntryPoint="GetAlgoKey", BestFitMapping=false, CallingConvention=CallingConvention.Cdecl)]
    public static extern void GetBytes1([In, MarshalAs(UnmanagedType.I4)] int hashCode, [In, MarshalAs(UnmanagedType.I4)] int algorithm, [In] IntPtr buffer);

    [DllImport("EstTools.dll", EntryPoint="GetAlgoSalt", BestFitMapping=false, CallingConvention=CallingConvention.Cdecl)]
    public static extern void GetBytes2([In, MarshalAs(UnmanagedType.I4)] int hashCode, [In, MarshalAs(UnmanagedType.I4)] int algorithm, [In] IntPtr buffer);
  }
}
