using System;
using System.Globalization;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// A production unit row keyed by cost code. It carries no category or amount.
    /// </summary>
    public class JobCostExportProductionUnitDetail
    {
        /// <summary>
        /// Starts null, unlike the estimate detail cost code, which starts empty.
        /// </summary>
        private string costCode;
        /// <summary>
        /// The cost code to be assigned for this detail. Usually defined in the Cost Code column in the Expanded estimate.
        /// </summary>
        public string CostCode
        {
            get { return costCode; }
            set
            {
                // Trimmed the same way as JobCostExportEstimateDetails.CostCode, so a code reads
                // the same in both kinds of detail.
                costCode = value;
                if (costCode != null)
                {
                    costCode = costCode.Trim();
                }
            }
        }
        /// <summary>
        /// The description for the item defined in this detail.
        /// </summary>
        public string Description
        { get; set; }
        /// <summary>
        /// The production unit value to be assigned for this detail.
        /// </summary>
        public double ProductionUnit
        { get; set; }
        /// <summary>
        /// The unit description for the unit defined in this detail.
        /// </summary>
        public string UnitDescription
        { get; set; }

        /// <summary>
        /// Returns a string that represents this detail instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The invariant culture keeps the ProductionUnit text the same on every machine.
            return string.Format(CultureInfo.InvariantCulture,
                "<JobCostExportProductionUnitDetail> CostCode='{0}', UnitDescription='{1}', ProductionUnit='{2}'",
                CostCode, UnitDescription, ProductionUnit);
        }
    }
}
