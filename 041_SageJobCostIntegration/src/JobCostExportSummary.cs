/*
 * Collects the result of an export: job header fields, the options used, estimate and
 * production-unit lines, and warning and error lists. Both constructors reject a null interface
 * and then call DoInitialize. DoInitialize supplies default options when none were given and
 * creates empty lists, so the list properties are not null after construction.
 * GetFilteredEstimateDetails lazily walks EstimateDetails and yields the lines whose second sort
 * level passes an include set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.JobCostIntegration
{
    public class JobCostExportSummary
    {
        private string jobId = string.Empty;

        public JobCostExportSummary(IEstJobCostInterface2 jobCostInterface)
        {
            // A null interface throws ArgumentNullException before any initialization.
            this.JobCostInterface = jobCostInterface ?? throw new ArgumentNullException(nameof(jobCostInterface));
            this.DoInitialize();
        }

        public JobCostExportSummary(IEstJobCostInterface2 jobCostInterface, ExportOptions options)
        {
            this.JobCostInterface = jobCostInterface ?? throw new ArgumentNullException(nameof(jobCostInterface));
            // May be null, in which case DoInitialize replaces it with a new ExportOptions.
            this.Options = options;
            this.DoInitialize();
        }

        public string CompanyName { get; set; }

        public string EstimateName { get; set; }
        
        public string JobIdentifier
        {
            get
            {
                return this.jobId;
            }

            set
            {
                this.jobId = value;

                if (this.jobId != null)
                {
                    this.jobId = this.jobId.Trim();
                }
            }
        }

        public string JobDescription { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public int JobSize { get; set; }

        public string JobSizeUnits { get; set; }

        public IEstJobCostInterface2 JobCostInterface { get; }

        public ExportOptions Options { get; private set; }

        /// <summary>
        /// DoInitialize sets this to null. GetFilteredEstimateDetails takes its own list parameter
        /// and does not read this property.
        /// </summary>
        public IEnumerable<string> SortLevel2ValuesToInclude { get; set; }

        public IList<JobCostExportEstimateDetails> EstimateDetails { get; private set; }

        public IList<JobCostExportProductionUnitDetail> ProductionUnitDetails { get; private set; }

        public IList<string> Warnings { get; private set; }

        public IList<string> Errors { get; private set; }

        /// <summary>
        /// Deferred through yield, so nothing runs and EstimateDetails is not read until
        /// enumeration. A null include list lets every non-empty value pass, and empty values pass
        /// only when bIncludeEmptySortLevel2Value is true. For example, include {"A"} with false
        /// keeps "A" and skips "B" and "".
        /// </summary>
        public IEnumerable<JobCostExportEstimateDetails> GetFilteredEstimateDetails(IEnumerable<string> listSortLevel2ValuesToInclude, bool bIncludeEmptySortLevel2Value)
        {
            HashSet<string> hsSortLevel2ValuesToInclude = null;
            if (listSortLevel2ValuesToInclude != null)
            {
                hsSortLevel2ValuesToInclude = new HashSet<string>();

                foreach (string sortLevel2Value in listSortLevel2ValuesToInclude)
                {
                    // Trims wanted values to match the trimmed line values. Matching is
                    // case-sensitive, and a null entry in the list throws NullReferenceException.
                    hsSortLevel2ValuesToInclude.Add(sortLevel2Value.Trim());
                }
            }

            foreach (JobCostExportEstimateDetails estimateDetails in EstimateDetails)
            {
                // Null and whitespace-only values both become empty here, so both count as having
                // no sort level 2 value.
                string sSortLevel2Value = (estimateDetails.SortLevel2Value ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(sSortLevel2Value))
                {
                    // line item has no sort level 2 value
                    // process it only if flag is set to true
                    if (!bIncludeEmptySortLevel2Value)
                    {
                        // skip it
                        continue;
                    }
                }
                else
                {
                    // line item has sort level 2 value
                    // process it only if value is in provided list
                    if (hsSortLevel2ValuesToInclude != null &&
                        !hsSortLevel2ValuesToInclude.Contains(sSortLevel2Value))
                    {
                        // skip it
                        continue;
                    }
                }

                yield return estimateDetails;
            }
        }

        /// <summary>
        /// Options passed to the constructor are kept, and only null is replaced with defaults.
        /// </summary>
        private void DoInitialize()
        {
            if (this.Options == null)
            {
                this.Options = new ExportOptions();
            }

            this.SortLevel2ValuesToInclude = null;
            this.EstimateDetails = new List<JobCostExportEstimateDetails>();
            this.ProductionUnitDetails = new List<JobCostExportProductionUnitDetail>();
            this.Warnings = new List<string>();
            this.Errors = new List<string>();
        }
    }
}
