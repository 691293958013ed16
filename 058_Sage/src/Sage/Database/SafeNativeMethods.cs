using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Sage.Database
{
	/// <summary>
	/// The Safe Native Methods exposes method calls that do not elevate privileges. For more info see:
	/// http://msdn.microsoft.com/en-us/library/ms182161%28VS.80%29.aspx
	/// </summary>
	internal static class SafeNativeMethods
	{
		/// <summary>
		/// Uses the Win32 API UuidCreateSequential method.
		/// </summary>
		/// <param name="guid">The guid to be created.</param>
		/// <returns>Returns zero if the call is successful, or `! zero` if the operation failed.</returns>
		/// <remarks>
		/// >
		/// For more information on UuidCreateSequential, go to http://msdn.microsoft.com/en-us/library/aa446594.aspx
		/// </remarks>
		[DllImport("rpcrt4.dll", SetLastError = true)]
		public static extern int UuidCreateSequential(out Guid guid);
	}
}
