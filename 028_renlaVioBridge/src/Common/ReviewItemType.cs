/*
 * Review item kinds as single-bit flags starting at 0x2, combinable with bitwise OR.
 */
using System;

namespace renlaVio.Bridge.Common
{
    [Flags]
    public enum ReviewItemType
    {
        FullAutomaticAssignment = 0x2,
        SemiAutomaticAssignment = 0x4,
        UnModifiedAssignment = 0x8,
        ModifiedAssignment = 0x10,
    }
}
