/*
 * Bit flags for changed preference groups, combined with bitwise OR.
 */
using System;
using System.ComponentModel;

namespace DorriVia
{
  #region AutomationPreferenceChanges enumeration

  [Flags]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum AutomationPreferenceChanges
  {
    /// <summary>
    /// None is 0, so HasFlag(None) is true for every value.
    /// </summary>
    None = 0,
    AllPreferencesChanged = 1,
    OnetimeCategoriesChanged = 2,
    RoundAddonsChanged = 4,
    FontsChanged = 8,
  }
  #endregion // AutomationPreferenceChanges enumeration
}
