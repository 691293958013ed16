namespace DorriVia.Extensions
{
    /// <summary>
    /// Specifies the different database states of an application that is being run, used to determine what extensions should be loaded.
    /// </summary>
    public enum DatabasePluginState
    {
        /// <summary>
        /// An undefined database state.
        /// </summary>
        Undefined,

        /// <summary>
        /// A new estimate has just been created.
        /// </summary>
        EstimateCreated,

        /// <summary>
        /// An existing estimate has just been opened.
        /// </summary>
        EstimateOpened,

        /// <summary>
        /// An existing open estimate has just been closed.
        /// </summary>
        EstimateClosed,

        /// <summary>
        /// An existing open estimate has just been deleted.
        /// </summary>
        EstimateDeleted,

        /// <summary>
        /// A new database has just been created.
        /// </summary>
        DatabaseCreated,

        /// <summary>
        /// An existing database has just been opened.
        /// </summary>
        DatabaseOpened,

        /// <summary>
        /// An existing open database has just been closed.
        /// </summary>
        DatabaseClosed,

        /// <summary>
        /// An existing open database has just been deleted.
        /// </summary>
        DatabaseDeleted,
    }
}
