using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Holds the configuration options for a Merge Config Window
    /// </summary>
    public class MergeConfig : IMergeConfig
    {
        /// <summary>
        /// Gets or sets the estimate name.
        /// </summary>
        /// <value>
        /// The estimate name.
        /// </value>
        public string EstimateName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [apply factors].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [apply factors]; otherwise, <c>false</c>.
        /// </value>
        public bool ApplyFactors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [clear unit if blank].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [clear unit if blank]; otherwise, <c>false</c>.
        /// </value>
        public bool ClearUnitIfBlank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [clear lumpsum quantities].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [clear lumpsum quantities]; otherwise, <c>false</c>.
        /// </value>
        public bool ClearLumpsumQuantities { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [clear quantity].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [clear quantity]; otherwise, <c>false</c>.
        /// </value>
        public bool ClearQuantity { get; set; }

        /// <summary>
        /// Gets or sets the branch.
        /// </summary>
        /// <value>
        /// The branch.
        /// </value>
        public string Branch { get; set; }

        /// <summary>
        /// Gets or sets the master estimate identifier.
        /// </summary>
        /// <value>
        /// The master estimate identifier.
        /// </value>
        public string MasterEstimateId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [delete estimate after merge].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete estimate after merge]; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteEstimateAfterMerge { get; set; }
    }
}
