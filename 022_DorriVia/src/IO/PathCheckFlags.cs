/*
 * Path-check flags, each a single bit from 0x1 to 0x80, combinable with bitwise OR.
 */
using System;

namespace DorriVia.IO
{
    [Flags]
    public enum PathCheckFlags
    {
        /// <summary>
        /// HasFlag(None) is always true, so test for no flags by comparing with None.
        /// </summary>
        None = 0,
        PathIsADirectory = 0x1,
        PathIsAFile = 0x2,
        CanCreateDirectory = 0x4,
        TryAgain = 0x8,
        Notify = 0x10,
        OpenFileDialog = 0x20,
        SaveFileDialog = 0x40,
        BrowseFolderDialog = 0x80,
    }
}
