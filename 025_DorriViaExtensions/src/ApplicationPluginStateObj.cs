namespace DorriVia.Extensions
{
    /// <summary>
    /// Provides the context for the ApplicationPlugin admistrator InvokeAction method.
    /// </summary>
    public class ApplicationPluginStateObj
    {
        /// <summary>
        /// Captures the state once at construction; the property has no setter, so the value never
        /// changes afterwards.
        /// </summary>
        public ApplicationPluginStateObj(ApplicationPluginState state)
        {
            State = state;
        }

        /// <summary>
        /// Gets the current state of the Application Plugin.
        /// </summary>
        public ApplicationPluginState State { get; }
    }
}
