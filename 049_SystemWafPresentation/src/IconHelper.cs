/*
 * Works on a WPF window's native handle through four user32 imports: reading and rewriting the
 * extended style, sending messages that clear the icons, and setting position flags that redraw
 * the frame.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace System.Waf.Presentation
{
    /// <summary>
    /// Removes the title-bar icon of a window (dialog frame style, icons cleared), as a message box has none.
    /// </summary>
    internal static class IconHelper
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const uint WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Needs the native handle, so call it from OnSourceInitialized or later.</summary>
        internal static void RemoveIcon(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            // The current extended style is read first, so the OR adds the dialog-frame bit
            // without dropping bits already set.
            int extendedStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            SetWindowLong(hwnd, GWL_EXSTYLE, extendedStyle | WS_EX_DLGMODALFRAME);
            // Sends WM_SETICON with a zero icon handle, once for ICON_SMALL and once for ICON_BIG,
            // which clears both icon slots.
            SendMessage(hwnd, WM_SETICON, new IntPtr(ICON_SMALL), IntPtr.Zero);
            SendMessage(hwnd, WM_SETICON, new IntPtr(ICON_BIG), IntPtr.Zero);
            // A style set through SetWindowLong shows in the frame only after SetWindowPos with
            // SWP_FRAMECHANGED. The NOMOVE, NOSIZE and NOZORDER flags make the zero position, size
            // and insert-after arguments be ignored.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
