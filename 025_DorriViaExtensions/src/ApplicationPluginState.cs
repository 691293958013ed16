namespace DorriVia.Extensions
{
    /// <summary>
    /// Specifies the different states of an application that is being run, used to determine what extensions should be loaded.
    /// </summary>
    public enum ApplicationPluginState
    {
        /// <summary>
        /// An undefined state.
        /// </summary>
        Undefined,

        /// <summary>
        /// The application has just been launched.
        /// </summary>
        ApplicationLaunched,

        /// <summary>
        /// The application has just been closed.
        /// </summary>
        ApplicationClosed,
    }
}
