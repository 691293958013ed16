/*
 * Calculator layouts; an unset value is 0, which is Scientific.
 */
namespace DorriVia.Preferences
{
    public enum CalculatorView
    {
        Scientific,
        Standard
    }
}
