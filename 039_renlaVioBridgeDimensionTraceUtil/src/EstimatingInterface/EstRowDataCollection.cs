using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Row Data Collection.
    /// This class is only for compatibility with the OE tab interface.
    /// </summary>
    public class EstRowDataCollection : Collection<EstRowData>
    {
        /// <summary>
        /// Initializes a new instance of the EstRowDataCollection class
        /// </summary>
        /// <param name="level"> level number </param>
        public EstRowDataCollection(int level = 0)
        {
            // Level defaults to 0 when no level is given. The collection itself starts empty.
            Level = level;
        }

        /// <summary>
        /// Gets or sets Level on tree.
        /// </summary>
        public int Level { get; set; }
    }
}
