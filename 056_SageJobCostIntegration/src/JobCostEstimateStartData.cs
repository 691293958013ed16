/*
 * Carries a job, estimate and project name plus a list of WBS definitions. Job is trimmed on every
 * set, and the WBS list is created on first read, so WbsDefinitionsList never returns null.
 */
using System;
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class JobCostEstimateStartData
    {
        private IList<WbsDefinition> m_wbs;
        private string m_job = string.Empty;

        public JobCostEstimateStartData()
        {
            Job = string.Empty;
            EstimateName = string.Empty;
            ProjectName = string.Empty;
        }

        /// <summary>
        /// Keeps the caller's list reference rather than copying it, and leaves ProjectName null; a
        /// null wbsList is replaced by an empty list on first read.
        /// </summary>
        public JobCostEstimateStartData(string job, string estimateName, IList<WbsDefinition> wbsList)
        {
            Job = job;
            EstimateName = estimateName;
            m_wbs = wbsList;
        }

        public string Job
        {
            get { return m_job; }
            set
            {
                m_job = value;
                if (m_job != null)
                {
                    m_job = m_job.Trim();
                }
            }
        }

        public string EstimateName
        { get; set; }

        public string ProjectName
        { get; set; }

        public IList<WbsDefinition> WbsDefinitionsList
        {
            get
            {
                if (m_wbs == null)
                {
                    m_wbs = new List<WbsDefinition>();
                }
                return m_wbs;
            }
        }
    }

    public class WbsDefinition
    {
        public int Id
        { get; set; }
        public string Description
        { get; set; }
        /// <summary>
        /// Values is created with the instance and has no setter, so it is never null; callers fill
        /// it through the returned list.
        /// </summary>
        public IList<string> Values
        { get { return values; } }
        private IList<string> values = new List<string>();
    }
}
