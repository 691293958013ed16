/*
 * Database status outcomes where NewDbCreated is explicitly 0 and the rest count up from there, so
 * ServerDbSizeLimitExceeded is 6.
 */
namespace renlaVio.Bridge.DataProvider
{
    public enum DatabaseStatus
    {
        NewDbCreated = 0,
        OK,
        ClientUpdgradeRequired,
        ServerUpgradeRequired,
        UnknownError,
        LocalDbSizeLimitExceeded,
        ServerDbSizeLimitExceeded
    }
}
