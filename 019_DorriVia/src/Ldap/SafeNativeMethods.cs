/*
 * Calls Win32 to report whether the machine is joined to a workgroup or domain, and frees the name
 * buffer that call returns.
 */
using System;
using System.Runtime.InteropServices;

namespace DorriVia.Ldap
{
	internal static class SafeNativeMethods
	{
		public enum NetJoinStatus
		{
			NetSetupUnknownStatus = 0,
			NetSetupUnjoined,
			NetSetupWorkgroupName,
			NetSetupDomainName	
		}

		/// <summary>
		/// Returns zero on success; the domain buffer is system-allocated and must be released with
		/// NetApiBufferFree.
		/// </summary>
		[DllImport("Netapi32.dll", CharSet=CharSet.Unicode,SetLastError=true)]
		public static extern int NetGetJoinInformation(
			string server,
			out IntPtr domain,
			out SafeNativeMethods.NetJoinStatus status
			);

		[DllImport("Netapi32.dll", CharSet=CharSet.Unicode,SetLastError=true)]
		public static extern int NetApiBufferFree(
			IntPtr buffer
			);
	}
}
