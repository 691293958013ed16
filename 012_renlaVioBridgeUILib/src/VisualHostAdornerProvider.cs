/*
 * Declares a parameterless callback type that returns a WPF Visual.
 */
namespace renlaVio.Bridge.UILib
{
    public delegate System.Windows.Media.Visual CreateContentFunction();
}
