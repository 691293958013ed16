/*
 * Describes three kinds of identifier (jobs, cost codes and categories), each as an ordered list
 * of sections plus a capitals flag and a right-justify flag. A section is a length with an
 * optional separator character. Each Add overload appends one section to the end of its list, so
 * sections keep the order of the calls. The list properties return the live backing lists, so
 * callers can also add, remove or reorder sections through them.
 */
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class JobCostSectionDefinitions
    {
        private List<JobCostSectionData> jobSections = new List<JobCostSectionData>();
        private List<JobCostSectionData> costCodeSections = new List<JobCostSectionData>();
        private List<JobCostSectionData> categorySections = new List<JobCostSectionData>();

        public bool JobCapitals
        { get; set; }

        public bool CostCodeCapitals
        { get; set; }

        public bool CategoryCapitals
        { get; set; }

        public bool JobRightJustify
        { get; set; }

        public bool CostCodeRightJustify
        { get; set; }

        public bool CategoryRightJustify
        { get; set; }

        /// <summary>
        /// Sections added with this overload keep Separator at its default, the null character
        /// '\0'.
        /// </summary>
        public void AddJobSection(int length)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length);
            jobSections.Add(sectionData);
        }
        public void AddJobSection(int length, char separator)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length, separator);
            jobSections.Add(sectionData);
        }
        public IList<JobCostSectionData> JobSections
        {
            get
            {
                return jobSections;
            }
        }
        /// <summary>
        /// Goes through the CostCodeSections property, which returns the same list as the
        /// costCodeSections field.
        /// </summary>
        public void AddCostCodeSection(int length)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length);
            CostCodeSections.Add(sectionData);
        }
        public void AddCostCodeSection(int length, char separator)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length, separator);
            CostCodeSections.Add(sectionData);
        }
        public IList<JobCostSectionData> CostCodeSections
        {
            get
            {
                return costCodeSections;
            }
        }
        public void AddCategorySection(int length)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length);
            categorySections.Add(sectionData);
        }
        public void AddCategorySection(int length, char separator)
        {
            JobCostSectionData sectionData = new JobCostSectionData(length, separator);
            categorySections.Add(sectionData);
        }
        public IList<JobCostSectionData> CategorySections
        {
            get
            {
                return categorySections;
            }
        }
    }

    public class JobCostSectionData
    {
        public JobCostSectionData(int length, char separator)
        {
            Length = length;
            Separator = separator;
        }
        /// <summary>
        /// Separator is left at default(char), so a section built here cannot be told apart from
        /// one explicitly given '\0'.
        /// </summary>
        public JobCostSectionData(int length)
        {
            Length = length;
        }
        public int Length
        { get; set; }
        public char Separator
        { get; set; }
    }
}
