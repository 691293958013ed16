namespace Sage.Configuration
{
    using System;

    /// <summary>
    /// Windows version checks; any other system (Unix, macOS) is neither.
    /// </summary>
    public static class WindowsVersionHelper
    {
        /// <summary>
        /// Windows Vista or Server 2008, NT 6.0.
        /// </summary>
        public static bool IsWindowsVista()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 0;
        }

        /// <summary>
        /// NT 6.0 or later, the versions that have the system task dialog.
        /// </summary>
        public static bool IsWindowsVistaOrGreater()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }
    }
}
