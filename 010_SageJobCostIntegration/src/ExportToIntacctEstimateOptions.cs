using System.Linq;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Specifies the export options for an extension that implements the
    /// IEstimatingExtension interface
    /// </summary>
    public class ExportToIntacctEstimateOptions : ExportOptions2
    {
        /// <summary>
        /// Specifies the desired reporting options.
        /// </summary>
        public enum ReportOptions { File, None }

        /// <summary>
        /// The Intacct Estimate Id of the Estimate in Sage Intacct
        /// </summary>
        public string EstimateId { get; set; }

        /// <summary>
        /// The Intacct Mega Entity used during the Export
        /// </summary>
        public string MegaEntityId { get; set; }

        /// <summary>
        /// The Intacct Estimate Name in Sage Intacct (which can be different from the Estimate Id).
        /// </summary>
        public string EstimateName { get; set; }

        /// <summary>
        /// The last date the estimate was exported to Sage Intacct
        /// </summary>
        public string EstimateDate { get; set; }
    }
}
