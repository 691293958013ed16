using System;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// A WM_COPYDATA window message as received by the shell, passed on to the takeoff engine.
    /// </summary>
    public class WMCopyData
    {
        public IntPtr Hwnd { get; set; }
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
    }
}
