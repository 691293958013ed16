/*
 * Window show states numbered 0 to 11 on an unsigned base.
 */
namespace DorriVia.Preferences
{
    public enum WindowShowStyle : uint
    {
        Hide = 0,
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        /// <summary>
        /// Shares 3 with ShowMaximized, so ToString of 3 may give either name.
        /// </summary>
        Maximize = 3,
        ShowNormalNoActivate = 4,
        ShowWindow = 5,
        Minimize = 6,
        ShowMinNoActivate = 7,
        ShowNoActivate = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimized = 11
    }
}
