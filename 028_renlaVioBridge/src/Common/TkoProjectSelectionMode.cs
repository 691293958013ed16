/*
 * Takeoff project selection source: existing bridges or matching bridges, valued 0 and 1.
 */
namespace renlaVio.Bridge.Common
{
    public enum TkoProjectSelectionMode
    {
        FromExistingBridges,
        FromMatchingBridges
    }
}
