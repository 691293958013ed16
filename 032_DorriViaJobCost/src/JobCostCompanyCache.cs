/*
 * Holds one company's cached job-cost data in four slots, each null until JobCostCache sets it.
 */
using System.Collections.Generic;

namespace DorriVia.JobCost
{
    internal sealed class JobCostCompanyCache
    {
        internal IList<CategoryListData> CategoryList { get; set; }
        internal IList<CostCodeListData> CostCodeList { get; set; }
        internal IList<JobListData> JobList { get; set; }
        internal JobCostSectionDefinitions SectionDefinitions { get; set; }
    }
}
