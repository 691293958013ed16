/*
 * Single-bit assignment view flags; None is zero, so each flag tests cleanly with bitwise AND.
 */
using System;

namespace renlaVio.Bridge.Common
{
    [Flags]
    public enum AssignmentViewOperationMode
    {
        None = 0x0,
        ManualAssignment = 0x2,
        SemiAutomaticAssignment = 0x4,
        FullAutomaticAssignment = 0x8,
        UnModifiedAssignment = 0x10,
        ModifiedAssignment = 0x20,
    }
}
