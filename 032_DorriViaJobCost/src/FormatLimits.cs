namespace DorriVia.JobCost
{
    /// <summary>
    /// Minimum and maximum limits for job cost codes and categories as per size and capitalization.
    /// </summary>
    internal sealed class FormatLimits
    {
        /// <summary>
        /// Gets or sets the number of sections.
        /// </summary>
        public int Sections { get; set; }

        /// <summary>
        /// Gets or sets the number of separators.
        /// </summary>
        public int Separators { get; set; }

        /// <summary>
        /// Gets or sets the maximum length of the code.
        /// </summary>
        public int MaximumLength { get; set; }

        /// <summary>
        /// Gets or sets the minimum length of the code. 
        /// </summary>
        public int MinimumLength { get; set; }
    }
}
