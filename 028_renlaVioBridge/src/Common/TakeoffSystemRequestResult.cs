/*
 * Takeoff system request outcome; Success is member 0 and the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum TakeoffSystemRequestResult
    {
        Success,
        Fail
    }
}
