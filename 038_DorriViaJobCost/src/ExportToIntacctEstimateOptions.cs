/*
 * Estimate export settings on top of ExportOptions2, held in unchecked string auto-properties.
 */
using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public sealed class ExportToIntacctEstimateOptions : ExportOptions2
    {
        public enum ReportOptions
        {
            File,
            None
        }

        public string EstimateId { get; set; }
        public string MegaEntityId { get; set; }
        public string EstimateName { get; set; }
        /// <summary>
        /// Kept as a string, with no parsing or format check here.
        /// </summary>
        public string EstimateDate { get; set; }
    }
}
