/*
 * Lists eight column identifiers for assignment history, numbered 0 to 7 in declared order.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum AssignmentHistoryTable
    {
        DatabaseId,
        TraceItemId,
        EstSystemId,
        EstResourceType,
        EstResourceId,
        TkoSystemId,
        TkoObjectType,
        Data,
    }
}
