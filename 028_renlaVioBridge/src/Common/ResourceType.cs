/*
 * Resource kinds as single-bit flags; None is zero and no member takes 0x1.
 */
using System;

namespace renlaVio.Bridge.Common
{
    [Flags]
    public enum ResourceType
    {
        None = 0x0,
        Item = 0x2,
        Assembly = 0x4,
        RaldaVoAssembly = 0x8,
    }
}
