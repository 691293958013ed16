using System.Linq;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Specifies the export options for an extension that implements the
    /// IEstimatingExtension interface
    /// </summary>
    public class ExportToSageCMEstimateOptions : ExportOptions2
    {
        /// <summary>
        /// Specifies the desired reporting options.
        /// </summary>
        public enum ReportOptions { File, None }

        /// <summary>
        /// The Sage CM Estimate Id of the Estimate in Sage 300 Sage CM
        /// </summary>
        public string EstimateId { get; set; }

        /// <summary>
        /// The Sage CM Estimate Name in Sage 300 Sage CM (which can be different from the Estimate Id).
        /// </summary>
        public string EstimateName { get; set; }
    }
}
