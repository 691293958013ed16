/*
 * Estimate export settings, an id and a name, on top of ExportOptions2.
 */
using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public sealed class ExportToSageCMEstimateOptions : ExportOptions2
    {
        public enum ReportOptions
        {
            File,
            None
        }

        public string EstimateId { get; set; }
        public string EstimateName { get; set; }
    }
}
