namespace DorriVia.JobCost
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class captures the initial user-provided interaction from the Job Costing integration module prior to data retrieval and/or
    /// transaction. The properties communicate the Job number, estimate name and project name to be used while that integration
    /// is operating.
    /// </summary>
    public sealed class JobCostEstimateStartData
    {
        private IList<WbsDefinition> wbs;

        /// <summary>
        /// Starts empty rather than null; the Job setter still lets null through.
        /// </summary>
        private string job = string.Empty;

        public JobCostEstimateStartData()
        {
            this.Job = string.Empty;
            this.EstimateName = string.Empty;
            this.ProjectName = string.Empty;
        }

        /// <summary>
        /// This overload does not set ProjectName, so it stays null, unlike the parameterless
        /// constructor.
        /// </summary>
        public JobCostEstimateStartData(string job, string estimateName, IList<WbsDefinition> wbsList)
        {
            this.Job = job;
            this.EstimateName = estimateName;
            this.wbs = wbsList;
        }

        /// <summary>
        /// Get or set the Job associated with this export process.
        /// </summary>
        public string Job
        {
            get
            {
                return this.job;
            }

            set
            {
                // The value is trimmed, so " J-100 " is stored as "J-100"; null is kept as null.
                this.job = value;
                if (this.job != null)
                {
                    this.job = this.job.Trim();
                }
            }
        }

        /// <summary>
        /// Get or set the Estimate name associated with this export process.
        /// </summary>
        public string EstimateName { get; set; }

        /// <summary>
        /// Get or set the Project name associated with this export process.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets the list of WbsDefinition node names for the project/job.
        /// </summary>
        public IList<WbsDefinition> WbsDefinitionsList
        {
            get
            {
                // The list is created on first read, so callers always get a list they can add to.
                if (this.wbs == null)
                {
                    this.wbs = new List<WbsDefinition>();
                }

                return this.wbs;
            }
        }
    }
}
