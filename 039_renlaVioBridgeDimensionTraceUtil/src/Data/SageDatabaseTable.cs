/*
 * Names two column identifiers: Name is 0 and Id is 1.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum SageDatabaseTable
    {
        Name,
        Id
    }
}
