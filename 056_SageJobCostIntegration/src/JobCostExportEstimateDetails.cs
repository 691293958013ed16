using System;
using System.Globalization;
using System.Linq;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Represents an item from a job cost estimate usually returned from GetExportEstimateDetails.
    /// </summary>
    public class JobCostExportEstimateDetails
    {
        /// <summary>
        /// All string fields start empty, not null. The setters trim, but an assigned null is
        /// stored as null, so these getters can still return null.
        /// </summary>
        private string sortLevelValue = string.Empty;
        private string sortLevelDescription = string.Empty;
        private string sortLevel2Value = string.Empty;
        private string sortLevel2Description = string.Empty;
        private string categoryValue = string.Empty;
        private string costCode = string.Empty;

        public JobCostExportEstimateDetails()
        {
        }
        /// <summary>
        /// The defined sort level value for this detail.
        /// </summary>
        public string SortLevelValue
        {
            get { return sortLevelValue; }
            set
            {
                // Trimmed on assignment so comparisons see no surrounding whitespace: " A1 " is
                // stored as "A1".
                sortLevelValue = value;
                if (sortLevelValue != null)
                {
                    sortLevelValue = sortLevelValue.Trim();
                }
            }
        }
        /// <summary>
        /// The defined sort level description for this detail.
        /// </summary>
        public string SortLevelDescription
        {
            get { return sortLevelDescription; }
            set
            {
                sortLevelDescription = value;
                if (sortLevelDescription != null)
                {
                    sortLevelDescription = sortLevelDescription.Trim();
                }
            }
        }
        /// <summary>
        /// The defined sort level 2 value for this detail.
        /// </summary>
        public string SortLevel2Value
        {
            get { return sortLevel2Value; }
            set
            {
                // GetFilteredEstimateDetails compares this value with a trimmed include set, so
                // trimming here lets " B " match an included "B".
                sortLevel2Value = value;
                if (sortLevel2Value != null)
                {
                    sortLevel2Value = sortLevel2Value.Trim();
                }
            }
        }
        /// <summary>
        /// The defined sort level 2 description for this detail.
        /// </summary>
        public string SortLevel2Description
        {
            get { return sortLevel2Description; }
            set
            {
                sortLevel2Description = value;
                if (sortLevel2Description != null)
                {
                    sortLevel2Description = sortLevel2Description.Trim();
                }
            }
        }
        /// <summary>
        /// The category for this detail.
        /// </summary>
        public JobCostCategory Category
        { get; set; }
        /// <summary>
        /// The defined sort level aggregated value for this detail.
        /// </summary>
        public string CategoryValue
        {
            get { return categoryValue; }
            set
            {
                // Trimmed like the other code fields, for example "  L " becomes "L".
                categoryValue = value;
                if (categoryValue != null)
                {
                    categoryValue = categoryValue.Trim();
                }
            }
        }
        /// <summary>
        /// The cost code to be assigned for this detail. Usually defined in the Cost Code column in the Expanded estimate.
        /// </summary>
        public string CostCode
        {
            get { return costCode; }
            set
            {
                // Trimmed on assignment: " 01-100 " is stored as "01-100".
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
        /// The unit value to be assigned for this detail.
        /// </summary>
        public double Unit
        { get; set; }
        /// <summary>
        /// The unit description for the unit defined in this detail.
        /// </summary>
        public string UnitDescription
        { get; set; }
        /// <summary>
        /// The summed cost for this detail.
        /// </summary>
        public double Amount
        { get; set; }
        /// <summary>
        /// The summed addon cost for this detail.
        /// </summary>
        public double AdditionalAmount
        { get; set; }
        /// <summary>
        /// The summed hour value for this detail.
        /// </summary>
        public double Hours
        { get; set; }
        /// <summary>
        /// Is this detail considered an addon?
        /// </summary>
        public bool IsAddon
        { get; set; }

        /// <summary>
        /// Returns a string that represents this detail instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The invariant culture keeps numbers in this text the same on every machine. An
            // Amount of 1234.5 prints as 1234.5 even under a comma-decimal culture. Description
            // and Hours are not included.
            return string.Format(CultureInfo.InvariantCulture,
                "<JobCostExportEstimateDetails> CostCode='{0}', Category='{1}', UnitDescription='{2}', Unit='{3}', Amount={4}, AdditionalAmount={5}, IsAddon={6}",
                CostCode, CategoryValue, UnitDescription, Unit, Amount, AdditionalAmount, IsAddon ? "true" : "false");
        }

    }
}
