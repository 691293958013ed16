/*
 * Open-file option bits on a uint base, each a single bit from 0x1 to 0x800000, combined by
 * bitwise OR.
 */
using System;

namespace DorriVia.WinForms
{
    [Flags]
    public enum OpenFileNameOptions : uint
    {
        None = 0x00000000,
        ReadOnly = 0x00000001,
        OverwritePrompt = 0x00000002,
        HideReadOnly = 0x00000004,
        NoChangeDirectory = 0x00000008,
        ShowHelp = 0x00000010,
        EnableHook = 0x00000020,
        EnableTemplate = 0x00000040,
        EnableTemplateHandle = 0x00000080,
        NoValidate = 0x00000100,
        AllowMultipleFileSelections = 0x00000200,
        ExtensionDifferent = 0x00000400,
        PathMustExist = 0x00000800,
        FileMustExist = 0x00001000,
        CreatePrompt = 0x00002000,
        ShareAware = 0x00004000,
        NoReadOnlyReturn = 0x00008000,
        NotesFileCreate = 0x00010000,
        NoNetworkButton = 0x00020000,
        NoLongNames = 0x00040000,
        /// <summary>
        /// Written without leading zeros but equal to 0x00080000, the bit between NoLongNames and
        /// NoDereferenceLinks.
        /// </summary>
        Explorer = 0x80000,
        NoDereferenceLinks = 0x00100000,
        LongNames = 0x00200000,
        EnableIncludeNotify = 0x00400000,
        EnableSizing = 0x00800000
    }
}
