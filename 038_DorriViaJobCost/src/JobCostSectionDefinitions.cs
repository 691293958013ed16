namespace DorriVia.JobCost
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the job, cost code and category section layouts, with their capitalization and justification
    /// flags, used when formatting Job Cost export data.
    /// </summary>
    public sealed class JobCostSectionDefinitions
    {
        /// <summary>
        /// Sections are kept in the order they are added, which is the order the segments run in
        /// the code.
        /// </summary>
        private readonly List<JobCostSectionData> jobSections = new List<JobCostSectionData>();

        private readonly List<JobCostSectionData> costCodeSections = new List<JobCostSectionData>();

        private readonly List<JobCostSectionData> categorySections = new List<JobCostSectionData>();

        /// <summary>
        /// Gets or sets the capital flag for this options instance.  Value is ignored if not set within job header.
        /// </summary>
        public bool JobCapitals { get; set; }

        /// <summary>
        /// Gets or Sets the Cost Code Capital flag for this options instance value is ignored if not set within cost code.
        /// </summary>
        public bool CostCodeCapitals { get; set; }

        /// <summary>
        /// Gets or sets the capital flag for this options instance value is ignored if not set within category.
        /// </summary>
        public bool CategoryCapitals { get; set; }

        /// <summary>
        /// Gets or sets the right justify flag for this options instance.  Value is ignored if not set within job header.
        /// </summary>
        public bool JobRightJustify { get; set; }

        /// <summary>
        /// Gets or sets the CostCode flag. Value is ignored if not set within cost code.
        /// </summary>
        public bool CostCodeRightJustify { get; set; }

        /// <summary>
        /// Gets or sets the Right justify flag. Value is ignored if not set within category.
        /// </summary>
        public bool CategoryRightJustify { get; set; }

        /// <summary>
        /// These return the live lists, so callers can add, clear or reorder sections directly.
        /// </summary>
        public IList<JobCostSectionData> CostCodeSections
        {
            get { return this.costCodeSections; }
        }

        public IList<JobCostSectionData> JobSections
        {
            get { return this.jobSections; }
        }

        public IList<JobCostSectionData> CategorySections
        {
            get { return this.categorySections; }
        }

        /// <summary>
        /// Adds a job cost section to the list of job sections
        /// </summary>
        /// <param name="length">Length of the section</param>
        public void AddJobSection(int length)
        {
            // A section added without a separator gets '\0', meaning no separator.
            var newSection = new JobCostSectionData(length);
            jobSections.Add(newSection);
        }

        /// <summary>
        /// Adds a job section to the list of job sections.
        /// </summary>
        /// <param name="length">Length of the section</param>
        /// <param name="separator">Separator character for the section</param>
        public void AddJobSection(int length, char separator)
        {
            var newSection = new JobCostSectionData(length, separator);
            jobSections.Add(newSection);
        }

        /// <summary>
        /// Adds a cost code section to the list of cost code sections
        /// </summary>
        /// <param name="length">Length of the section</param>
        public void AddCostCodeSection(int length)
        {
            var newSection = new JobCostSectionData(length);
            // This goes through the property, but it reaches the same list as the field used by
            // the other add methods.
            CostCodeSections.Add(newSection);
        }

        /// <summary>
        /// Adds a cost code section to the list of cost codes sections.
        /// </summary>
        /// <param name="length">Length of the section</param>
        /// <param name="separator">Separator character for the section</param>
        public void AddCostCodeSection(int length, char separator)
        {
            var newSection = new JobCostSectionData(length, separator);
            CostCodeSections.Add(newSection);
        }

        /// <summary>
        /// Add a category section to the list of category sections.
        /// </summary>
        /// <param name="length">Length of the section</param>
        public void AddCategorySection(int length)
        {
            var newSection = new JobCostSectionData(length);
            categorySections.Add(newSection);
        }

        /// <summary>
        /// Adds a category section to the list of category section.
        /// </summary>
        /// <param name="length">Length of the section</param>
        /// <param name="separator">Separator character for the section</param>
        public void AddCategorySection(int length, char separator)
        {
            var newSection = new JobCostSectionData(length, separator);
            categorySections.Add(newSection);
        }
    }
}
