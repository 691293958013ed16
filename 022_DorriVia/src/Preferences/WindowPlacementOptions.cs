/*
 * Window placement bits from 0x1 to 0x4; None means no option is set.
 */
using System;

namespace DorriVia.Preferences
{
    [Flags]
    public enum WindowPlacementOptions
    {
        None = 0,
        SetMinPosition = 0x0001,
        RestoreMaximized = 0x0002,
        AsyncWindowPlacement = 0x0004
    }
}
