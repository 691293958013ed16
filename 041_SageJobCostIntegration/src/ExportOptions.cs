/*
 * Holds the settings for one export plus a default category value for each JobCostCategory member.
 * The constructor fills every enum member with an empty string and turns off sorting, rounding and
 * extras. Validate checks the sort and extras settings against each other.
 */
using System;
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class ExportOptions
    {
        /// <summary>
        /// Has a key for every defined enum member from construction on. SetDefaultCategoryValue
        /// overwrites or adds entries.
        /// </summary>
        private readonly Dictionary<JobCostCategory, string> categories = new Dictionary<JobCostCategory, string>();

        public ExportOptions()
        {
            foreach(JobCostCategory category in Enum.GetValues(typeof(JobCostCategory)))
            {
                this.categories[category] = string.Empty;
            }
            this.SortLevel = ExtrasSortLevel.None;
            this.SortLevelWbsIndex = -1;
            this.SortLevelValue = string.Empty;
            this.AllocateAddons = false;
            this.RoundQuantities = false;
            this.RoundUnitPrices = false;
            this.GenerateExtras = false;
        }

        public ExtrasSortLevel SortLevel { get; set; }
        public int SortLevelWbsIndex { get; set; }
        public string SortLevelValue { get; set; }
        /// <summary>
        /// True when any of the three sort settings is off its default. SortLevel None, index -1
        /// and value "" give false, while index 0 alone gives true.
        /// </summary>
        public bool ShouldSortItems => this.SortLevel != ExtrasSortLevel.None || this.SortLevelWbsIndex >= 0 || !string.IsNullOrEmpty(this.SortLevelValue);
        public bool StartExport { get; set; }
        public bool AllocateAddons { get; set; }
        public bool RoundQuantities { get; set; }
        public bool RoundUnitPrices { get; set; }
        public bool GenerateExtras { get; set; }
        public string MiscXmlData { get; set; }

        public string GetDefaultCategoryValue(JobCostCategory category)
        {
            return this.categories[category];
        }

        public void SetDefaultCategoryValue(JobCostCategory category, string value)
        {
            this.categories[category] = value;
        }

        /// <summary>
        /// Throws JobCostInterfaceException when Wbs sorting has a negative index, or when any
        /// sorting is requested without GenerateExtras. Otherwise it returns normally.
        /// </summary>
        public void Validate()
        {
            if (this.SortLevel == ExtrasSortLevel.Wbs && this.SortLevelWbsIndex < 0)
            {
                throw new JobCostInterfaceException(Sage.JobCostIntegration.Resources.Strings.ExportInvalidWbsIndexMsg);
            }

            if (this.ShouldSortItems && !this.GenerateExtras)
            {
                throw new JobCostInterfaceException(Sage.JobCostIntegration.Resources.Strings.SortItemsNotCompatibleMsg);
            }
        }
    }
}
