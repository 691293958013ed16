namespace Sage.JobCostIntegration
{
    /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/ExportProposalOptions/*'/>
    public class ExportProposalOptions : ExportOptions2
    {
        /// <summary>
        /// Specifies the desired reporting options.
        /// </summary>
        public enum ReportOptions { File, None }

        /// <summary>
        /// Specifies the desired proposal creation options.
        /// </summary>
        public enum CreateProposalByOptions { CostCode, BidItem }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/JobNumber/*'/>
        public string JobNumber { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/CreateProposalByOption/*'/>
        public CreateProposalByOptions CreateProposalByOption { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/SortLevelUsedAsBidItem/*'/>
        public WbsDefinition SortLevelUsedAsBidItem { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/IncludeSortLevelAsPhase/*'/>
        public bool IncludeSortLevelAsPhase { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportProposalOptions"]/SortLevelUsedAsPhase/*'/>
        public WbsDefinition SortLevelUsedAsPhase { get; set; }

        /// <summary>
        /// Specifies the desired reporting option. Any extension that provides the ability for the user to choose the
        /// Reporting options (such as maximum number of errors to report, file to report to) should set this value
        /// before calling the ExportProposal method.
        /// </summary>
        public ReportOptions ReportOption { get; set; }
    }
}
