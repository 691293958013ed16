/*
 * Names three password kinds with the fixed integer values 1, 2 and 3.
 */
namespace renlaVio.Bridge.Core.Services
{
    public enum PasswordType
    {
        Admin = 0x00000001,
        Temp = 0x00000002,
        Master = 0x00000003
    }
}
