/*
 * One line of exported estimate data: sort level values and descriptions, a category, a cost code,
 * quantities, amounts, hours and an add-on flag. Every string setter except Description and
 * UnitDescription trims its value, so later comparisons and lookups see no surrounding whitespace.
 * ToString gives a culture-independent debug line built from the cost code, category value, unit
 * and amount fields.
 */
using System;
using System.Globalization;

namespace DorriVia.JobCost
{
    public sealed class JobCostExportEstimateDetails
    {
        /// <summary>
        /// The backing fields start as empty strings, so each getter returns "" until a setter
        /// receives null. A null is stored as null, not turned back into "".
        /// </summary>
        private string sortLevelValue = string.Empty;
        private string sortLevelDescription = string.Empty;
        private string sortLevel2Value = string.Empty;
        private string sortLevel2Description = string.Empty;
        private string categoryValue = string.Empty;
        private string costCode = string.Empty;

        public string SortLevelValue
        {
            get
            {
                return this.sortLevelValue;
            }

            set
            {
                // For example, " 01 " is stored as "01", and a string of only spaces becomes "".
                this.sortLevelValue = value;
                if (this.sortLevelValue != null)
                {
                    this.sortLevelValue = this.sortLevelValue.Trim();
                }
            }
        }
        public string SortLevelDescription
        {
            get
            {
                return this.sortLevelDescription;
            }

            set
            {
                this.sortLevelDescription = value;
                if (this.sortLevelDescription != null)
                {
                    this.sortLevelDescription = this.sortLevelDescription.Trim();
                }
            }
        }

        public string SortLevel2Value
        {
            get
            {
                return this.sortLevel2Value;
            }

            set
            {
                // A null value stays null, which GetFilteredEstimateDetails treats as empty.
                this.sortLevel2Value = value;
                if (this.sortLevel2Value != null)
                {
                    this.sortLevel2Value = this.sortLevel2Value.Trim();
                }
            }
        }

        public string SortLevel2Description
        {
            get
            {
                return this.sortLevel2Description;
            }

            set
            {
                this.sortLevel2Description = value;
                if (this.sortLevel2Description != null)
                {
                    this.sortLevel2Description = this.sortLevel2Description.Trim();
                }
            }
        }

        /// <summary>
        /// Defaults to the enum's zero value. It is kept separately from CategoryValue, and neither
        /// one updates the other.
        /// </summary>
        public JobCostCategory Category { get; set; }

        public string CategoryValue
        {
            get
            {
                return this.categoryValue;
            }

            set
            {
                this.categoryValue = value;
                if (this.categoryValue != null)
                {
                    this.categoryValue = this.categoryValue.Trim();
                }
            }
        }
        public string CostCode
        {
            get
            {
                return this.costCode;
            }

            set
            {
                this.costCode = value;
                if (this.costCode != null)
                {
                    this.costCode = this.costCode.Trim();
                }
            }
        }
        /// <summary>
        /// Not trimmed, unlike the other text properties.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Unit, Amount, AdditionalAmount and Hours are plain doubles with no range check, so
        /// negative or NaN values pass through unchanged.
        /// </summary>
        public double Unit { get; set; }
        public string UnitDescription { get; set; }
        public double Amount { get; set; }
        public double AdditionalAmount { get; set; }
        public double Hours { get; set; }
        public bool IsAddon { get; set; }

        public override string ToString()
        {
            // InvariantCulture always formats doubles with a '.' separator, so Amount 1234.5
            // prints as 1234.5 in any locale. The Category label shows CategoryValue, not the
            // enum. Description, the sort level fields and Hours are left out, and IsAddon is
            // written as lowercase "true" or "false".
            return string.Format(CultureInfo.InvariantCulture,
                                 "<JobCostExportEstimateDetails> CostCode='{0}', Category='{1}', UnitDescription='{2}', Unit='{3}', Amount={4}, AdditionalAmount={5}, IsAddon={6}",
                                 this.CostCode, this.CategoryValue, this.UnitDescription, this.Unit, this.Amount,
                                 this.AdditionalAmount, this.IsAddon ? "true" : "false");
        }
    }
}
