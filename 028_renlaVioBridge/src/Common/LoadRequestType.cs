/*
 * Picks whether a load request is for a bridge or a bridge assignment.
 */
namespace renlaVio.Bridge.Common
{
    public enum LoadRequestType
    {
        Bridge,
        BridgeAssignment
    }
}
