/*
 * File filter bits from 0x1 to 0x1000; EstFileFilters starts at 0x80000, so their bits never
 * overlap.
 */
using System;

namespace DorriVia.WinForms
{
    [Flags]
    public enum DefaultFileFilters
    {
        None = 0,
        AllFiles = 0x1,
        Text = 0x2,
        Rtf = 0x4,
        Bmp = 0x8,
        Jpeg = 0x10,
        Png = 0x20,
        Gif = 0x40,
        /// <summary>
        /// AllImages is its own bit, not the OR of Bmp, Jpeg, Png and Gif, which is 0x78.
        /// </summary>
        AllImages = 0x80,
        MicrosoftProject = 0x100,
        Pdf = 0x200,
        Xml = 0x400,
        MicrosoftAccessMdb = 0x800,
        Exe = 0x1000
    }
}
