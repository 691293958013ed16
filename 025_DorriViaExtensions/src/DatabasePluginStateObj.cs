namespace DorriVia.Extensions
{
    /// <summary>
    /// Provides the context for the DatabasePlugin admistrator InvokeAction method.
    /// </summary>
    public sealed class DatabasePluginStateObj
    {

        /// <summary>
        /// Use when there is no connection string; ConnectionString is then null.
        /// </summary>
        public DatabasePluginStateObj(DatabasePluginState state) : this(state, null)
        {
        }

        public DatabasePluginStateObj(DatabasePluginState state, string connectionString)
        {
            State = state;
            // Stored as given; null or empty is not rejected.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Gets the current state of the Database Plugin.
        /// </summary>
        public DatabasePluginState State { get; }

        /// <summary>
        /// Null when the single-argument constructor was used, so check before use.
        /// </summary>
        public string ConnectionString { get; }

    }
}
