/*
 * Ranks application categories; None is 0, so a default value reads as None.
 */
namespace DorriVia.Configuration
{
    public enum ApplicationCategory
    {
        None,
        Viewer,
        Basic,
        Standard,
        Extended
    }
}
