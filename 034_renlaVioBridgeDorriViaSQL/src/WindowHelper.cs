/*
 * Brings a process's main window to the front with User32 calls. A minimized window is first
 * restored with SW_RESTORE, then made the foreground window. A process with no main window gives a
 * zero handle.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public static class WindowHelper
    {
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        private static extern bool IsIconic(IntPtr handle);

        private const int SW_RESTORE = 9;

        public static void BringProcessToFront(Process process)
        {
            IntPtr handle = process.MainWindowHandle;
            if (IsIconic(handle))
            {
                ShowWindow(handle, SW_RESTORE);
            }

            SetForegroundWindow(handle);
        }
    }
}
