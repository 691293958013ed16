/*
 * History kinds as single-bit flags starting at 0x2, combinable with OR.
 */
using System;

namespace renlaVio.Bridge.Common
{
    [Flags]
    public enum AssignmentHistoryType
    {
        Manual = 0x2,
        OnetimeAssignment = 0x4,
        SemiAutomatic = 0x8,
        FullyAutomatic = 0x10,
    }
}
