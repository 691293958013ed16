namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Success false does not mean nothing was loaded. The context still loads when TotalItems,
    /// TotalAssemblies or TotalWbs is above zero, and TotalExtensions plays no part in that
    /// decision.
    /// </summary>
    public class DatabaseReadResult
    {
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the total items.
        /// </summary>
        /// <value>
        /// The total items.
        /// </value>
        public int TotalItems { get; set; }

        /// <summary>
        /// Gets number of dimension extensions.
        /// </summary>
        public int TotalExtensions { get; set; }

        /// <summary>
        /// Gets or sets the total assemblies.
        /// </summary>
        /// <value>
        /// The total assemblies.
        /// </value>
        public int TotalAssemblies { get; set; }

        /// <summary>
        /// Gets or sets the total wbs fields.
        /// </summary>
        /// <value>
        /// The total wbs.
        /// </value>
        public int TotalWbs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [success].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [success]; otherwise, <c>false</c>.
        /// </value>
        public bool Success { get; set; }
    }
}
