using System.Collections.Generic;

namespace DorriVia.Algorithms
{
    /// <summary>
    /// Defines the result returned from RepriceFromDB.
    /// </summary>
    public sealed class RepriceEstimateFromDBResult
    {
        /// <summary>
        /// An empty result reports no affected bid groups rather than null.
        /// </summary>
        internal RepriceEstimateFromDBResult()
            : this(new SortedSet<string>())
        {   
        }

        internal RepriceEstimateFromDBResult(ICollection<string> affectedBidGroupNames)
        {
            // A null collection becomes an empty list, so AffectedBidGroupNames is never null.
            AffectedBidGroupNames = affectedBidGroupNames ?? new List<string>();
        }

        /// <summary>
        /// Gets the collection of bid group names affected by the reprice.
        /// </summary>
        /// <value>
        /// The collection of bid group names affected by the reprice.
        /// </value>
        public ICollection<string> AffectedBidGroupNames { get; }
    }
}
