using System;
using System.Runtime.InteropServices;

namespace renlaVio.Bridge.CorrenlaVio
{
    /// <summary>
    /// Sequential layout keeps the field order and sizes of the Win32 COPYDATASTRUCT passed with
    /// WM_COPYDATA; cbData is the byte count at lpData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct COPYDATASTRUCT
    {
        /// <summary>
        /// Gets or sets the dwData
        /// </summary>
        public IntPtr dwData;

        /// <summary>
        /// Gets or sets the cbData
        /// </summary>
        public int cbData;

        /// <summary>
        /// Gets or sets the lpData
        /// </summary>
        public IntPtr lpData;
    }
}
