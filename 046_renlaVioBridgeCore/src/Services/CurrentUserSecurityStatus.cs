/*
 * Three security levels, numbered 0, 1 and 2 in declaration order.
 */
namespace renlaVio.Bridge.Core.Services
{
    public enum CurrentUserSecurityStatus
    {
        Unauthenticated,
        TempUser,
        Admin
    }
}
