/*
 * Brings another process's main window to the foreground through User32. A minimized window is
 * restored first, and a null process, one with no main window handle, or one that has exited is
 * ignored.
 */
using System;
using System.Diagnostics;

namespace Sage.UserInteraction.InteropServices
{
    /// <summary>
    /// Windows desktop service.
    /// </summary>
    public static class WindowsDesktopService
    {
        /// <summary>
        /// Brings the window to front.
        /// </summary>
        /// <param name="process">process.</param>
        public static void BringWindowToFront(Process process)
        {
            if (process == null || process.MainWindowHandle == IntPtr.Zero || process.HasExited)
            {
                return;
            }

            // Only a minimized window is restored, so a normal or maximized window keeps its size.
            if (Sage.PInvoke.User32.IsIconic(process.MainWindowHandle))
            {
                Sage.PInvoke.User32.ShowWindow(process.MainWindowHandle, 9); // SW_RESTORE == 9 
            }

            Sage.PInvoke.User32.SetForegroundWindow(process.MainWindowHandle);
        }
    }
}
