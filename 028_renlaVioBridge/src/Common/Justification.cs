/*
 * Horizontal alignment choices; Left is member 0 and the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum Justification
    {
        Left, Right, Center
    }
}
