/*
 * Declares P/Invoke signatures for kernel32, user32, advapi32, winmm, ole32 and gdi32, one static
 * class per DLL, along with the flag and value enums those calls take. GetShortPathName is the
 * only member with managed logic: it wraps the native call with one buffer-size retry and falls
 * back to the input path.
 */
namespace Sage.PInvoke
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// PlaySound flags (SND_).
	/// </summary>
	[Flags]
	public enum SoundFlags
	{
		/// <summary>
		/// Sync is zero, so adding it to a combination changes nothing; playback stays synchronous
		/// unless Async is set.
		/// </summary>
		Sync = 0x0000,
		Async = 0x0001,
		/// <summary>
		/// When FileName is set, PlaySound treats its string argument as a file path.
		/// </summary>
		FileName = 0x00020000
	}

	/// <summary>
	/// Registry key access rights (KEY_).
	/// </summary>
	[Flags]
	public enum RegistryKeyAccessRights
	{
		KEY_QUERY_VALUE = 0x0001,
		/// <summary>
		/// The WOW64 flags select the 64-bit or 32-bit registry view whatever the bitness of the
		/// calling process; combine one with KEY_QUERY_VALUE when calling RegOpenKeyEx.
		/// </summary>
		KEY_WOW64_64KEY = 0x0100,
		KEY_WOW64_32KEY = 0x0200
	}

	/// <summary>
	/// Registry value types (REG_).
	/// </summary>
	public enum RegistryKeyTypes
	{
		REG_NONE = 0,
		REG_SZ = 1,
		REG_EXPAND_SZ = 2,
		REG_BINARY = 3,
		REG_DWORD = 4,
		REG_MULTI_SZ = 7
	}

	/// <summary>
	/// Access token rights (TOKEN_).
	/// </summary>
	[Flags]
	public enum TokenRights : uint
	{
		TOKEN_QUERY = 0x0008
	}

	public static class Kernel32
	{
		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool CloseHandle(IntPtr hObject);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int FormatMessage(int dwFlags, ref IntPtr lpSource, int dwMessageId, int dwLanguageId,
			ref string lpBuffer, int nSize, IntPtr arguments);

		/// <summary>
		/// The 8.3 form of an existing path, or the path itself when Windows gives none.
		/// </summary>
		public static string GetShortPathName(string longPath)
		{
			var shortPath = new StringBuilder(Sage.IO.PathUtils.MaxPath);
			int length = NativeGetShortPathName(longPath, shortPath, shortPath.Capacity);
			// When the buffer is too small, the native call returns the size it needs, counting
			// the terminator. For example, a capacity of N against a need of 301 returns 301, and
			// the retry runs with a capacity of 301.
			if (length > shortPath.Capacity)
			{
				shortPath.Capacity = length;
				length = NativeGetShortPathName(longPath, shortPath, shortPath.Capacity);
			}

			// A result of zero means the call failed, for example because the path does not exist,
			// so the caller gets its own path back rather than an empty string.
			return length == 0 ? longPath : shortPath.ToString();
		}

		/// <summary>
		/// Kept private so that callers go through the wrapper above, which handles resizing and
		/// failure.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int NativeGetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);
	}

	public static class User32
	{
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
	}

	public static class Advapi32
	{
		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		public static extern int RegCreateKey(uint hKey, string lpSubKey, ref IntPtr phkResult);

		[DllImport("advapi32.dll")]
		public static extern int RegOverridePredefKey(uint hKey, IntPtr hNewHKey);

		[DllImport("advapi32.dll")]
		public static extern int RegCloseKey(UIntPtr hKey);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		public static extern int RegOpenKeyEx(UIntPtr hKey, string lpSubKey, int ulOptions, RegistryKeyAccessRights samDesired, out UIntPtr phkResult);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		public static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, out int lpType, byte[] lpData, ref int lpcbData);

		[DllImport("advapi32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);
	}

	public static class Winmm
	{
		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool PlaySound(string pszSound, IntPtr hmod, SoundFlags fdwSound);
	}

	public static class Ole32
	{
		/// <summary>
		/// Registers the filter for the calling thread and returns the previous filter through the
		/// out parameter; passing that filter back in restores it.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CoRegisterMessageFilter(IOleMessageFilter lpMessageFilter, out IOleMessageFilter lplpMessageFilter);
	}

	internal static class SafeNativeMethods
	{
		[DllImport("gdi32.dll")]
		public static extern int GetDIBits(IntPtr hdc, IntPtr hbmp, int uStartScan, int cScanLines, IntPtr lpvBits, IntPtr lpbmi, int uUsage);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateDC(string lpDriverName, IntPtr lpDeviceName, IntPtr lpOutput, IntPtr lpInitData);

		[DllImport("gdi32.dll")]
		public static extern int DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteObject(IntPtr hObject);
	}
}
