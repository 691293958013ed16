/*
 * Typed clone contract; out T makes it covariant in the result type.
 */
namespace renlaVio.Bridge.Core.Model
{
    public interface ICloneable<out T>
    {
        T Clone();
    }
}
