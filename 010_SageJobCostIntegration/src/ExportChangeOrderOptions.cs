using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/ExportChangeOrderOptions/*'/>
	public class ExportChangeOrderOptions : ExportOptions2
	{
		/// <summary>
		/// Specifies the desired reporting options.
		/// </summary>
		public enum ReportOptions { File, None }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/JobNumber/*'/>
		public string JobNumber { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/IncludeSortLevelAsPhase/*'/>
		public bool IncludeSortLevelAsPhase { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/SortLevelUsedAsPhase/*'/>
		public WbsDefinition SortLevelUsedAsPhase { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/SortLevelUsedAsChangeOrderID/*'/>
		public WbsDefinition SortLevelUsedAsChangeOrderID { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/SelectedChangeOrderIDs/*'/>
		public IEnumerable<string> SelectedChangeOrderIDs { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/NonAllocatedAddOnChangeOrderID/*'/>
		public string NonAllocatedAddOnChangeOrderID { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportChangeOrderOptions"]/NonAllocatedAddOnPhase/*'/>
		public string NonAllocatedAddOnPhase { get; set; }

		/// <summary>
		/// Specifies the desired reporting option. Any extension that provides the ability for the user to choose the
		/// Reporting options (such as maximum number of errors to report, file to report to) should set this value
		/// before calling the ExportProposal method.
		/// </summary>
		public ReportOptions ReportOption { get; set; }
	}
}
