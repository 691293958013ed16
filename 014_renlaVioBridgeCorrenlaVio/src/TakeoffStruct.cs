using System;
using System.Runtime.InteropServices;

namespace renlaVio.Bridge.CorrenlaVio
{
    /// <summary>
    /// Field order, Unicode strings and fixed sizes set the marshaled byte layout both programs
    /// read; changing any of them shifts every later field. ByValTStr fields hold 256 chars
    /// including the terminator, so longer text is cut. Both ByValArray fields hold exactly nine
    /// elements, and an array of another length fails or pads when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct TakeoffStruct
    {
        /// <summary>
        /// Gets or sets the Number
        /// </summary>
        public int Number;

        /// <summary>
        /// Gets or sets the WindowName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string WindowName;

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Id;

        /// <summary>
        /// Gets or sets the TkoProjectId
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string TkoProjectId;

        /// <summary>
        /// Gets or sets the Count
        /// </summary>
        public Int16 Count;

        /// <summary>
        /// Gets or sets the Absolute
        /// </summary>
        public Int16 Absolute;

        /// <summary>
        /// Gets or sets the tkoTypeIdCollection
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public char[] tkoTypeIdCollection;

        /// <summary>
        /// Gets or sets the tkoIdCollection
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public string[] tkoIdCollection;
    }

}
