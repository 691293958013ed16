namespace Sage.Preferences
{
    /// <summary>
    /// Defines the current state of printing
    /// </summary>
    public enum PrintState
    {
        /// <summary>
        /// Not currently printing anything
        /// </summary>
        None = 0,
        /// <summary>
        /// Currently printing
        /// </summary>
        Print,
        /// <summary>
        /// Currently previewing printing
        /// </summary>
        Preview,
        /// <summary>
        /// Currently exporting RTF to file
        /// </summary>
        Export,
        /// <summary>
        /// User is viewing/editing printer properties
        /// </summary>
        Options,
        /// <summary>
        /// Currently viewing preview of headers and footers
        /// </summary>
        PreviewHeaderFooter
    } ;
}
