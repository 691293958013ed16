/*
 * Enumerates three storage types, numbered 0 to 2 in order.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum DataType : int
    {
        String = 0,
        Integer,
        Blob
    }
}
