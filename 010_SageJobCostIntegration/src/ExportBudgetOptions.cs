namespace Sage.JobCostIntegration
{
    /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportBudgetOptions"]/ExportBudgetOptions/*'/>
    public class ExportBudgetOptions : ExportOptions2
    {
        /// <summary>
        /// Specifies the desired reporting options.
        /// </summary>
        public enum ReportOptions { File, None }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportBudgetOptions"]/JobNumber/*'/>
        public string JobNumber { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportBudgetOptions"]/IncludeSortLevelAsPhase/*'/>
        public bool IncludeSortLevelAsPhase { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportBudgetOptions"]/SortLevelUsedAsPhase/*'/>
        public WbsDefinition SortLevelUsedAsPhase { get; set; }

        /// <summary>
        /// Specifies the desired reporting option. Any extension that provides the ability for the user to choose the
        /// Reporting options (such as maximum number of errors to report, file to report to) should set this value
        /// before calling the ExportProposal method.
        /// </summary>
        public ReportOptions ReportOption { get; set; }
    }
}
