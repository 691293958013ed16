/*
 * Exposes three error code strings, each equal to its field name.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    public class ErrorCode
    {
        public static string E001 = "E001";
        public static string E002 = "E002";
        public static string E003 = "E003";
    }
}
