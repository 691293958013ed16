/*
 * RC4 processing direction, with Decrypt pinned to 0 and Encrypt to 1.
 */
namespace renlaVio.Bridge.Common
{
    public enum Rc4EncodeMode
    {
        Decrypt = 0,
        Encrypt = 1,
    }
}
