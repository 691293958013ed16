/*
 * License states with explicit values 0 to 4, None being zero.
 */
namespace renlaVio.Bridge.Common
{
    public enum SBLicenseStatus
    {
        None = 0,
        Active = 1,
        NotCheckedOut = 2,
        Uninstalled = 3,
        Expired = 4
    }
}
