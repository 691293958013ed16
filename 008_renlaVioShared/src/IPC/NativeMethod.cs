namespace renlaVio.Shared.IPC
{
    using System;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Drawing;

    /// <summary>
    ///     Contains data during transfer
    /// </summary>
    public struct COPYDATASTRUCT
    {
        /// <summary>
        /// Pointer-sized value the receiving window gets exactly as sent, with no marshaling, so it
        /// can carry a small tag next to the payload.
        /// </summary>
        public IntPtr dwData;
        /// <summary>
        /// Byte count of the buffer at lpData. The system copies exactly this many bytes into the
        /// receiving process, so it must match the buffer; zero sends no payload.
        /// </summary>
        public int cbData;
        /// <summary>
        /// Must point to memory that stays valid until SendMessage returns. The receiver only sees
        /// a copy of the bytes, so it may use them only while handling the message and must not
        /// keep the pointer.
        /// </summary>
        public IntPtr lpData;
    }

    /// <summary>
    ///     Holds takeoff commands
    /// </summary>
    public enum TakeoffMethod
    {
        /// <summary>
        ///     Clear assignment count in CYTEREL
        /// </summary>
        ClearAssignmentCount,

        /// <summary>
        ///     Select object in NWClient
        /// </summary>
        DrillDown,

        /// <summary>
        ///     Get all projects
        /// </summary>
        GetAllProjects,

        /// <summary>
        ///     Get all unused items
        /// </summary>
        GetAllUnusedTakeoffObjects,

        /// <summary>
        ///     Get object infomation
        /// </summary>
        GetTakeoffObject,

        /// <summary>
        ///     Query IsActive property
        /// </summary>
        IsActive,

        /// <summary>
        ///     Query drag and drop availability
        /// </summary>
        IsDropOk,

        /// <summary>
        ///     Query paste availability
        /// </summary>
        IsPasteOk,

        /// <summary>
        ///     Get project existence
        /// </summary>
        IsProjectExisting,

        /// <summary>
        ///     Synchronize object with app
        /// </summary>
        RefreshProject,

        /// <summary>
        ///     Paste command
        /// </summary>
        LoadFromClip,

        /// <summary>
        ///     Drop command
        /// </summary>
        LoadFromDrop,

        /// <summary>
        ///     Query stream in availability
        /// </summary>
        StreamIn,

        /// <summary>
        ///     Query stream out availability
        /// </summary>
        StreamOut,

        /// <summary>
        ///     Increment assignment count
        /// </summary>
        UpdateUsedTakeOffObjectCount,

        /// <summary>
        ///     Not available
        /// </summary>
        None,

        /// <summary>
        ///     Query assignment existence
        /// </summary>
        IsAssignmentExisting,

        /// <summary>
        ///     Load requested project
        /// </summary>
        LoadTkoProject,

        /// <summary>
        ///     Save new values to database
        /// </summary>
        SaveChanges
    }

    /// <summary>
    ///     Application confiuration
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        /// <summary>
        ///     Size of window
        /// </summary>
        public int length;

        /// <summary>
        ///     Flags
        /// </summary>
        public int flags;

        /// <summary>
        ///     Minimized / Maximized
        /// </summary>
        public int showCmd;

        /// <summary>
        ///     Minimize position
        /// </summary>
        public Point ptMinPosition;

        /// <summary>
        ///     Maximized position
        /// </summary>
        public Point ptMaxPosition;

        /// <summary>
        ///     The default window size
        /// </summary>
        public Rectangle rcNormalPosition;
    }

    /// <summary>
    ///     Provides access to NativeMethod's which are unmanaged and therefore means
    ///     the code inside them should be confirmed as Safe
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class NativeMethod
    {
        /// <summary>
        ///     Low level method for sending message
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        ///     Low level method for search window handle
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        ///     Low level method which switches focus to selected window
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        ///     Low level method for retrieves the show state and the restored,
        ///     minimized, and maximized positions of the specified window
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        ///     Low level method for sets the show state and the restored, minimized, and maximized
        ///     positions of the specified window
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);
    }
}
