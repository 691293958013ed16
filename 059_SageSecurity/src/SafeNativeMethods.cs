/*
 * Declares the Win32 calls for logging a user on, duplicating the resulting token, loading and
 * unloading that user's profile, and closing handles. Every entry sets SetLastError, so after a
 * failing call Marshal.GetLastWin32Error gives the Win32 error code.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Security
{
    /// <summary>
    /// The advapi32, userenv and kernel32 entries that ImpersonateUser and WindowsLoginHelper call.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Flag for PROFILEINFO.dwFlags that stops LoadUserProfile from showing any dialog.
        /// </summary>
        public const int PI_NOUI = 1;

        /// <summary>
        /// Laid out as the Win32 PROFILEINFO; dwSize must hold Marshal.SizeOf of this struct, and
        /// hProfile receives the profile handle that UnloadUserProfile takes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PROFILEINFO
        {
            public int dwSize;
            public int dwFlags;
            public string lpUserName;
            public string lpProfilePath;
            public string lpDefaultPath;
            public string lpServerName;
            public string lpPolicyPath;
            public IntPtr hProfile;
        }

        /// <summary>
        /// Returns nonzero on success; the token written to phToken must later be released with
        /// CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int LogonUser(string lpszUserName, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        [DllImport("userenv.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool LoadUserProfile(IntPtr hToken, ref PROFILEINFO lpProfileInfo);

        [DllImport("userenv.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UnloadUserProfile(IntPtr hToken, IntPtr hProfile);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr handle);
    }
}
