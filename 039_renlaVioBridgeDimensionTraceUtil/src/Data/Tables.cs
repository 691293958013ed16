/*
 * Numbers four tables 0 to 3, in the order they are declared.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum Tables : int
    {
        DbVersion,
        SageDatabase,
        DimensionTraceItem,
        AssignmentHistory,
    }
}
