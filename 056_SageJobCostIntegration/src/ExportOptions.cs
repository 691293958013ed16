using System;
using System.Collections.Generic;
using Sage.JobCostIntegration.Resources;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Represents the user configurable options for estimate export.
    /// </summary>
    public class ExportOptions
    {
        /// <summary>
        /// Holds one default value per category. The constructor seeds every enum member, so the
        /// lookup in GetDefaultCategoryValue finds a key for any defined member.
        /// </summary>
        private Dictionary<JobCostCategory, string> m_categories = new Dictionary<JobCostCategory, string>();

        public ExportOptions()
        {
            // Every member starts as an empty string, so a category that was never set reads back
            // as empty rather than missing.
            foreach (JobCostCategory cat in Enum.GetValues(typeof(JobCostCategory)))
            {
                m_categories[cat] = string.Empty;
            }
            SortLevel = ExtrasSortLevel.None;
            // -1 means no WBS definition is chosen. ShouldSortItems treats any index of 0 or more
            // as a sort request.
            SortLevelWbsIndex = -1;
            SortLevelValue = string.Empty;
            AllocateAddons = false;
            RoundQuantities = false;
            RoundUnitPrices = false;
            GenerateExtras = false;
        }
        /// <summary>
        /// Gets the default category for the specified category.
        /// </summary>
        /// <param name="category">A category.</param>
        /// <returns>A category value.</returns>
        public string GetDefaultCategoryValue(JobCostCategory category)
        {
            // A value outside the enum, cast in, was never seeded, so the indexer throws
            // KeyNotFoundException.
            return m_categories[category];
        }
        /// <summary>
        /// Sets a default category for the specified category.
        /// </summary>
        /// <param name="category">A category.</param>
        /// <param name="value">A category value.</param>
        public void SetDefaultCategoryValue(JobCostCategory category, string value)
        {
            // Stored as given, null included, with no trimming or checks.
            m_categories[category] = value;
        }
        /// <summary>
        /// Sets the sort level to use.
        /// </summary>
        public ExtrasSortLevel SortLevel
        { get; set; }
        /// <summary>
        /// Sets the index of the WBS definition to use.
        /// </summary>
        public int SortLevelWbsIndex
        { get; set; }
        /// <summary>
        /// Sets the value to use to filter or override.
        /// </summary>
        public string SortLevelValue
        { get; set; }
        /// <summary>
        /// Returns true if any sorting options are set.
        /// </summary>
        public bool ShouldSortItems
        {
            get
            {
                // Any one of the three settings turns sorting on. Setting only SortLevelValue
                // while SortLevel stays None still counts as sorting.
                if (SortLevel != ExtrasSortLevel.None ||
                    SortLevelWbsIndex >= 0 || !String.IsNullOrEmpty(SortLevelValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// If true, indicates the interface should import the estimate after sending the data.
        /// </summary>
        public bool StartExport
        { get; set; }
        /// <summary>
        /// If true, addon costs will be distributed to other line items.
        /// </summary>
        public bool AllocateAddons
        { get; set; }
        /// <summary>
        /// If true, indicates to round quantities to fit the target job cost database.
        /// </summary>
        public bool RoundQuantities
        { get; set; }
        /// <summary>
        /// If true, indicates to round unit prices to fit the target job cost database.
        /// </summary>
        public bool RoundUnitPrices
        { get; set; }
        /// <summary>
        /// If true, indicates to generate all Extras data automatically.
        /// If false, cost code and category designations must be driven through default rules.
        /// </summary>
        public bool GenerateExtras
        { get; set; }
        /// <summary>
        /// Used to send misc option data to the interface server.
        /// </summary>
        public string MiscXmlData { get; set; }

        /// <summary>
        /// Throws on the first rule that fails. The WBS index check runs before the Extras
        /// compatibility check.
        /// </summary>
        public void Validate()
        {
            // The Wbs sort level needs a chosen WBS definition index of 0 or more.
            if (SortLevel == ExtrasSortLevel.Wbs && SortLevelWbsIndex < 0)
            {
                throw new JobCostInterfaceException(Strings.ExportInvalidWbsIndexMsg);
            }
            // Sorting of any kind is only accepted when Extras data is generated automatically.
            if (ShouldSortItems && !GenerateExtras)
            {
                throw new JobCostInterfaceException(Strings.SortItemsNotCompatibleMsg);
            }
        }

    }
}
