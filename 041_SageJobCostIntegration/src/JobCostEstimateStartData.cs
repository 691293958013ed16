/*
 * Carries the job, estimate name, project name and WBS definitions used to start an estimate.
 */
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class JobCostEstimateStartData
    {
        private IList<WbsDefinition> wbs;
        private string job = string.Empty;

        public JobCostEstimateStartData()
        {
            this.Job = string.Empty;
            this.EstimateName = string.Empty;
            this.ProjectName = string.Empty;
        }

        /// <summary>
        /// ProjectName is not set here and stays null. The given list reference is stored as is.
        /// </summary>
        public JobCostEstimateStartData(string job, string estimateName, IList<WbsDefinition> wbsList)
        {
            this.Job = job;
            this.EstimateName = estimateName;
            this.wbs = wbsList;
        }

        public string Job
        {
            get
            {
                return this.job;
            }

            // Trims on assignment, so " J100 " is stored as "J100". A null value is kept as null.
            set
            {
                this.job = value;

                if (this.job != null)
                {
                    this.job = this.job.Trim();
                }
            }
        }

        public string EstimateName { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// Created lazily. A null list is replaced by an empty List on first read, so callers never
        /// get null.
        /// </summary>
        public IList<WbsDefinition> WbsDefinitionsList { get => this.wbs ?? (this.wbs = new List<WbsDefinition>()); }
    }
}
