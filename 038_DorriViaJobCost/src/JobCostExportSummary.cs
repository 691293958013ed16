using System;
using System.Collections.Generic;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Job header data and export lines, plus the warnings and errors collected during one export.
    /// </summary>
    public class JobCostExportSummary
    {
        private string jobId = string.Empty;

        #region Constructors.

        public JobCostExportSummary()
        {
            this.DoInitialize();
        }

        /// <summary>
        /// Options is set before DoInitialize so that a value passed in is kept and only null is
        /// replaced.
        /// </summary>
        public JobCostExportSummary(ExportOptions options)
        {
            this.Options = options;
            this.DoInitialize();
        }

        #endregion Constructors.

        #region Properties.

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
        public double JobSize { get; set; }
        public string JobSizeUnits { get; set; }
        public ExportOptions Options { get; private set; }

        /// <summary>
        /// May be left null or empty to include every value available from the overall export data.
        /// </summary>
        public IEnumerable<string> SortLevel2ValuesToInclude { get; set; }

        /// <summary>
        /// The collections are created in DoInitialize and have private setters, so callers add to
        /// them but never replace them.
        /// </summary>
        public IList<JobCostExportEstimateDetails> EstimateDetails { get; private set; }
        public IList<JobCostExportProductionUnitDetail> ProductionUnitDetails { get; private set; }
        public IList<string> Warnings { get; private set; }
        public IList<string> Errors { get; private set; }

        #endregion Properties.

        #region Methods.

        #region Constructor helpers.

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

        #endregion Constructor helpers.

        /// <summary>
        /// Returns a subset of the <see cref="EstimateDetails"/> collection, as available.
        /// </summary>
        /// <param name="listSortLevel2ValuesToInclude">
        /// May be null to include every value available for export-contributing lines in the overall
        /// set of available export data.
        /// </param>
        /// <param name="bIncludeEmptySortLevel2Value">
        /// Set to `true` to instruct the function to include all logically qualifying records when
        /// `<see cref="JobCostExportEstimateDetails.SortLevel2Value"/>` is null or empty string.
        /// </param>
        public IEnumerable<JobCostExportEstimateDetails> GetFilteredEstimateDetails(
                IEnumerable<string> listSortLevel2ValuesToInclude,
                bool bIncludeEmptySortLevel2Value)
        {
            // A null filter means every non-empty value is accepted, while an empty list accepts
            // none.
            HashSet<string> hsSortLevel2ValuesToInclude = null;
            if (listSortLevel2ValuesToInclude != null)
            {
                hsSortLevel2ValuesToInclude = new HashSet<string>();
                foreach (string sSortLevel2Value in listSortLevel2ValuesToInclude)
                {
                    // Filter entries are trimmed to match the trimmed detail values; a null entry
                    // throws.
                    hsSortLevel2ValuesToInclude.Add(sSortLevel2Value.Trim());
                }
            }

            foreach (JobCostExportEstimateDetails estimateDetail in this.EstimateDetails)
            {
                // SortLevel2Value is trimmed on assignment; a null value is treated as empty.
                string sEstimateDetailSortLevel2Value = (estimateDetail.SortLevel2Value ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(sEstimateDetailSortLevel2Value))
                {
                    // A line with an empty value is judged only by this flag and never by the
                    // filter set.
                    if (!bIncludeEmptySortLevel2Value)
                    {
                        continue;
                    }
                }
                else if ((hsSortLevel2ValuesToInclude != null)
                         && (!hsSortLevel2ValuesToInclude.Contains(sEstimateDetailSortLevel2Value)))
                {
                    continue;
                }

                // Deferred execution means EstimateDetails is read while the caller iterates, and
                // changing the list during iteration throws.
                yield return estimateDetail;
            }

            yield break;
        }

        #endregion Methods.
    }
}
