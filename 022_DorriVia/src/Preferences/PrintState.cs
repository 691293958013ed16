/*
 * Print actions numbered 0 to 5, with None as the default value.
 */
namespace DorriVia.Preferences
{
    public enum PrintState
    {
        None,
        Print,
        Preview,
        Export,
        Options,
        PreviewHeaderFooter
    }
}
