/*
 * Declares one column identifier, Version, which has the value 0.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum DbVersionTable
    {
        Version
    }
}
