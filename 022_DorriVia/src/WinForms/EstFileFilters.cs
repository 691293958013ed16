using System;


namespace DorriVia.WinForms
{
    /// <summary>
    /// Values sit above the DefaultFileFilters bits so both sets can share one mask.
    /// </summary>
    [Flags]
    public enum EstFileFilters
    {
        None = 0x00000000,
        // For EstimatingReport we use the 20 bit
        EstimatingReport = 0x00080000,
        CommonAttachments = 0x00100000,
    }
}
