/*
 * Stored value kinds: string, integer or binary blob, valued 0 to 2.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum DataType
    {
        String,
        Integer,
        Blob
    }
}
