/*
 * Holds the section layouts for job, cost code and category codes, with a capitalization flag and
 * a right-justify flag for each. The Add methods append JobCostSectionData, so sections keep the
 * order in which they were added. The list properties expose the same backing lists, so callers
 * can also change them directly.
 */
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class JobCostSectionDefinitions
    {
        /// <summary>
        /// Readonly lists created once. The properties return these same instances, not copies.
        /// </summary>
        private readonly List<JobCostSectionData> jobSections = new List<JobCostSectionData>();
        private readonly List<JobCostSectionData> costCodeSections = new List<JobCostSectionData>();
        private readonly List<JobCostSectionData> categorySections = new List<JobCostSectionData>();

        public bool JobCapitals { get; set; }

        public bool CostCodeCapitals { get; set; }

        public bool CategoryCapitals { get; set; }

        public bool JobRightJustify { get; set; }

        public bool CostCodeRightJustify { get; set; }

        public bool CategoryRightJustify { get; set; }

        public IList<JobCostSectionData> CostCodeSections => this.costCodeSections;

        public IList<JobCostSectionData> JobSections => this.jobSections;

        public IList<JobCostSectionData> CategorySections => this.categorySections;

        /// <summary>
        /// The section gets Separator '\0' when no separator is given.
        /// </summary>
        public void AddJobSection(int length)
        {
            JobCostSectionData newSection = new JobCostSectionData(length);
            this.jobSections.Add(newSection);
        }

        public void AddJobSection(int length, char separator)
        {
            JobCostSectionData newSection = new JobCostSectionData(length, separator);
            this.jobSections.Add(newSection);
        }

        /// <summary>
        /// Adds through the CostCodeSections property, which returns the same backing list.
        /// </summary>
        public void AddCostCodeSection(int length)
        {
            JobCostSectionData newSection = new JobCostSectionData(length);
            this.CostCodeSections.Add(newSection);
        }

        public void AddCostCodeSection(int length, char separator)
        {
            JobCostSectionData newSection = new JobCostSectionData(length, separator);
            this.CostCodeSections.Add(newSection);
        }

        public void AddCategorySection(int length)
        {
            JobCostSectionData newSection = new JobCostSectionData(length);
            this.categorySections.Add(newSection);
        }

        public void AddCategorySection(int length, char separator)
        {
            JobCostSectionData newSection = new JobCostSectionData(length, separator);
            this.categorySections.Add(newSection);
        }
    }
}
