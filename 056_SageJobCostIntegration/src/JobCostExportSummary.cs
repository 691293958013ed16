using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Represents a job cost estimate.
    /// </summary>
    public class JobCostExportSummary
    {
        private string jobId = string.Empty;

        /// <summary>
        /// Creates a new summary instance.
        /// </summary>
        /// <param name="jobCostInterface">An initialized and open Job Cost Interface client.</param>
        public JobCostExportSummary(IEstJobCostInterface2 jobCostInterface)
        {
            // Fails at construction rather than at first use of the client.
            if (jobCostInterface == null)
            {
                throw new ArgumentNullException("jobCostInterface");
            }
            JobCostInterface = jobCostInterface;
            doInitialize();
        }
        /// <summary>
        /// Creates a new summary instance.
        /// </summary>
        /// <param name="jobCostInterface">An initialized and open Job Cost Interface client.</param>
        /// <param name="options">An options instance.</param>
        public JobCostExportSummary(IEstJobCostInterface2 jobCostInterface, ExportOptions options)
        {
            if (jobCostInterface == null)
            {
                throw new ArgumentNullException("jobCostInterface");
            }
            JobCostInterface = jobCostInterface;
            // A null options argument is accepted here, and doInitialize replaces it with
            // defaults.
            Options = options;
            doInitialize();
        }

        /// <summary>
        /// Shared by both constructors. Options is never null afterwards, and the detail, warning
        /// and error lists always start empty and non-null, so callers can add to them without
        /// checks.
        /// </summary>
        private void doInitialize()
        {
            if (Options == null)
            {
                Options = new ExportOptions();
            }
            // Null means no sort level 2 filter.
            SortLevel2ValuesToInclude = null;
            EstimateDetails = new List<JobCostExportEstimateDetails>();
            ProductionUnitDetails = new List<JobCostExportProductionUnitDetail>();
            Warnings = new List<string>();
            Errors = new List<string>();
        }

        public string CompanyName
        { get; set; }
        /// <summary>
        /// The name of the Expanded estimate being exported.
        /// </summary>
        public string EstimateName
        { get; set; }
        /// <summary>
        /// The job identifier to export the estimate to.
        /// </summary>
        public string JobIdentifier
        {
            get { return jobId; }
            set
            {
                // Stored trimmed. A null value stays null.
                jobId = value;
                if (jobId != null)
                {
                    jobId = jobId.Trim();
                }
            }
        }
        /// <summary>
        /// The description to assign when importing.
        /// </summary>
        public string JobDescription
        { get; set; }
        /// <summary>
        /// The street address to assign when importing.
        /// </summary>
        public string Address
        { get; set; }
        /// <summary>
        /// The city to assign when importing.
        /// </summary>
        public string City
        { get; set; }
        /// <summary>
        /// The state or province to assign when importing.
        /// </summary>
        public string State
        { get; set; }
        /// <summary>
        /// The zip or postal code to assign when importing.
        /// </summary>
        public string PostalCode
        { get; set; }
        /// <summary>
        /// The job size to assign when importing.
        /// </summary>
        public int JobSize
        { get; set; }
        /// <summary>
        /// The job size units to assign when importing.
        /// </summary>
        public string JobSizeUnits
        { get; set; }

        /// <summary>
        /// Gets the Job Cost interface client.
        /// </summary>
        public IEstJobCostInterface2 JobCostInterface
        { get; private set; }

        /// <summary>
        /// Gets the configuration options for this export.
        /// </summary>
        public ExportOptions Options
        { get; private set; }

        /// <summary>
        /// Value to filter for sort level 2 values. If this is null or empty,
        ///  all detail rows will be returned.
        /// </summary>
        public IEnumerable<string> SortLevel2ValuesToInclude
        { get; set; }

        /// <summary>
        /// The expanded estimate details from the estimate.
        /// </summary>
        public IList<JobCostExportEstimateDetails> EstimateDetails
        { get; private set; }

        /// <summary>
        /// Returns filtered estimates details based on the specified sort level 2 values.
        /// </summary>
        /// <param name="listSortLevel2ValuesToInclude">List of values to include. Can be null.</param>
        /// <param name="bIncludeEmptySortLevel2Value">True if the empty sort level 2 values should be included; otherwise, false.</param>
        /// <returns></returns>
        public IEnumerable<JobCostExportEstimateDetails> GetFilteredEstimateDetails(IEnumerable<string> listSortLevel2ValuesToInclude, bool bIncludeEmptySortLevel2Value)
        {
            // A null argument leaves this set null, so no filter applies to non-empty values. An
            // empty, non-null argument builds an empty set and drops every row with a non-empty
            // value.
            HashSet<String> listSortLevel2 = null;
            if (listSortLevel2ValuesToInclude != null)
            {
                listSortLevel2 = new HashSet<string>();
                foreach (string value in listSortLevel2ValuesToInclude)
                {
                    // Include values are trimmed so they compare with the trimmed detail values,
                    // and duplicates collapse. A null entry throws NullReferenceException.
                    listSortLevel2.Add(value.Trim());
                }
            }
            // An iterator: nothing runs until it is enumerated, and it reads EstimateDetails at
            // that time. Changing that list during enumeration throws InvalidOperationException.
            foreach (JobCostExportEstimateDetails detail in EstimateDetails)
            {
                // A null value counts as empty.
                string sortlevel2Value = (detail.SortLevel2Value ?? string.Empty).Trim();
                // Empty values skip the include set, and only the flag decides them. Example: with
                // set {"A"} and the flag true, rows valued "A", "" and "B" yield "A" and "".
                if (String.IsNullOrEmpty(sortlevel2Value))
                {
                    if (!bIncludeEmptySortLevel2Value)
                    {
                        continue;
                    }
                }
                else
                {
                    if (listSortLevel2 != null)
                    {
                        if (!listSortLevel2.Contains(sortlevel2Value))
                        {
                            continue;
                        }
                    }
                }
                yield return detail;

            }
        }

        /// <summary>
        /// The production unit details from the estimate.
        /// </summary>
        public IList<JobCostExportProductionUnitDetail> ProductionUnitDetails
        { get; private set; }
        /// <summary>
        /// Warning messages.
        /// </summary>
        public IList<string> Warnings
        { get; private set; }
        /// <summary>
        /// Error messages.
        /// </summary>
        public IList<string> Errors
        { get; private set; }
    }
}
