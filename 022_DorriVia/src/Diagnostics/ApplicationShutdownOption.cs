/*
 * Shutdown choices where the default value, 0, is None.
 */
namespace DorriVia.Diagnostics
{
    public enum ApplicationShutdownOption
    {
        None,
        ForcedShutdown,
        OptionalShutdown
    }
}
