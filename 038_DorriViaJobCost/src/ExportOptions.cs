/*
 * Holds the settings shared by every export, plus a table of default values for each
 * JobCostCategory. The constructor puts an empty string in that table for every declared category,
 * turns sorting off, and turns add-on allocation, rounding and extras generation off. Validate
 * then checks how the sort settings and GenerateExtras combine, and throws
 * JobCostIntegrationException if the combination is not allowed.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.JobCost
{
    public class ExportOptions
    {
        private readonly Dictionary<JobCostCategory, string> categories = new Dictionary<JobCostCategory, string>();

        public ExportOptions()
        {
            // Enum.GetValues yields only declared members. A category cast from an undeclared
            // number has no key, so GetDefaultCategoryValue throws KeyNotFoundException for it.
            foreach (JobCostCategory category in System.Enum.GetValues(typeof(JobCostCategory)))
            {
                this.categories[category] = string.Empty;
            }

            this.SortLevel = ExtrasSortLevel.None;
            // -1 means no index is chosen, because ShouldSortItems only counts indexes of 0 or
            // more.
            this.SortLevelWbsIndex = -1;
            this.SortLevelValue = string.Empty;
            this.AllocateAddons = false;
            this.RoundQuantities = false;
            this.RoundUnitPrices = false;
            this.GenerateExtras = false;
        }

        #region Properties.

        public ExtrasSortLevel SortLevel { get; set; }
        public int SortLevelWbsIndex { get; set; }
        public string SortLevelValue { get; set; }
        public bool ShouldSortItems
        {
            // True if any one of the three settings is active. For example, SortLevel None with
            // index -1 and SortLevelValue "A" still gives true.
            get { return (SortLevel != ExtrasSortLevel.None || SortLevelWbsIndex >= 0 || !string.IsNullOrEmpty(SortLevelValue)); }
        }
        public bool StartExport { get; set; }
        public bool AllocateAddons { get; set; }
        public bool RoundQuantities { get; set; }
        public bool RoundUnitPrices { get; set; }
        public bool GenerateExtras { get; set; }

        /// <summary>
        /// Additional export settings kept as XML.
        /// </summary>
        public string MiscXmlData { get; set; }

        #endregion Properties.

        #region Public Methods.

        public string GetDefaultCategoryValue(JobCostCategory category)
        {
            return categories[category];
        }

        public void SetDefaultCategoryValue(JobCostCategory category, string value)
        {
            // Adds or overwrites the entry. A null value is stored as given.
            categories[category] = value;
        }

        #endregion Public Methods.

        #region Helpers.

        /// <summary>
        /// Ensures that the options are valid and throws a <see cref="JobCostIntegrationException"/>
        /// when they are not.
        /// </summary>
        public void Validate()
        {
            // This check runs first, so a Wbs level with index -1 reports the index message even
            // when GenerateExtras is also false.
            if (this.SortLevel == ExtrasSortLevel.Wbs && this.SortLevelWbsIndex < 0)
            {
                throw new JobCostIntegrationException(Resources.Strings.ExportInvalidWbsIndexMsg);
            }

            // Any active sort setting requires GenerateExtras.
            if (this.ShouldSortItems && !this.GenerateExtras)
            {
                throw new JobCostIntegrationException(Resources.Strings.SortItemsNotCompatibleMsg);
            }
        }

        #endregion Helpers.
    }
}
