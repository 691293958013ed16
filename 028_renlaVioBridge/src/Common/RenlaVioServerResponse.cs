/*
 * Server reply outcomes; Error is member 0, so an unset value reads as Error.
 */
namespace renlaVio.Bridge.Common
{
    public enum RenlaVioServerResponse
    {
        Error,
        Success,
        NoServer,
    }
}
