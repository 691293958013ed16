/*
 * Lists five outcomes, 0 to 4, that opening a database reports.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    public enum DatabaseStatus
    {
        NewDbCreated,
        OK,
        ClientUpdgradeRequired,
        ServerUpgradeRequired,
        UnknownError,
    }
}
