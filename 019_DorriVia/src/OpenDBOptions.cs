/*
 * Bit flags controlling how a database is opened: skipping checks, recalculation and close-time
 * writes, or opening read-only or view-only.
 */
using System;
using System.ComponentModel;

namespace DorriVia
{
  #region OpenDBOptions enumeration

  [Flags]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum OpenDBOptions
  {
    /// <summary>
    /// None occupies bit 0x0001 rather than 0, so default(OpenDBOptions) matches no named member.
    /// Combining None with other flags keeps that bit set.
    /// </summary>
    None                                    = 0x0001,     // the default option
    IgnoreDifferentWbsDefinitions           = 0x0002,
    BypassUnlockCheck                       = 0x0004,
    SkipSetRequiresRecalculation            = 0x0008,
    BypassActivation                        = 0x0010,
    SkipNonessentials                       = 0x0020,
    SkipRecalculation                       = 0x0040,
    SkipSetLastUsedOnClose                  = 0x0080,
    SkipSaveTotalsOnClose                   = 0x0100,
    SkipWriteStandardDBLink                 = 0x0200,
    OpenReadOnly                            = 0x0400,     // opened to read (job cost export)
    OpenForView                             = 0x0800      // opened to view only
  }
  #endregion // OpenDBOptions enumeration
}
