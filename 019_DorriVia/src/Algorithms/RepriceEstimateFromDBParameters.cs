using System.Collections.Generic;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    /// <summary>
    /// Defines the parameters used to reprice the estimate from the database.
    /// </summary>
    public sealed class RepriceEstimateFromDBParameters
    {
        /// <summary>
        /// Gets the <see cref="StandardDBConnectionInfo"/>.
        /// </summary>
        /// <value>
        /// The standard DB connection info.
        /// </value>
        public StandardDBConnectionInfo StandardDBConnectionInfo { get; set; }

        /// <summary>
        /// Gets the reprice categories.
        /// </summary>
        /// <value>
        /// The reprice categories.
        /// </value>
        public ISet<CostCategory> RepriceCategories { get; } = new SortedSet<CostCategory>();
    }
}
