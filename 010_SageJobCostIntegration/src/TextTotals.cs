namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Contains a summary of data in an export pass.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class TextTotals
    {
        /// <summary>
        /// Gets or sets the estimate lines.
        /// </summary>
        /// <value>The estimate lines.</value>
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public int EstimateLines { get; set; }

        /// <summary>
        /// Gets or sets the production unit lines.
        /// </summary>
        /// <value>The production unit lines.</value>
        // ReSharper disable once UnusedMember.Global
        public int ProductionUnitLines { get; set; }

        /// <summary>
        /// Gets or sets the estimate amount.
        /// </summary>
        /// <value>The estimate amount.</value>
        // ReSharper disable once UnusedMember.Global
        public double EstimateAmount { get; set; }
    }
}
