/*
 * Text aspects to ignore as bits; all three together make 0x07.
 */
using System;

namespace DorriVia.Preferences
{
    [Flags]
    public enum TextIgnoreOptions
    {
        None = 0x00,
        Fore = 0x01,
        Back = 0x02,
        Font = 0x04
    }
}
