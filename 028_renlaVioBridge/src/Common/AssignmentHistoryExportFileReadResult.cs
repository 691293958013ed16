/*
 * Read-file outcomes; NotInitialized is member 0, so it is the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum AssignmentHistoryExportFileReadResult
    {
        NotInitialized,
        Success,
        InvalidFile,
        Fail
    }
}
