using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/IEstJobCostInterface4/*'/>
	public interface IEstJobCostInterface4 : IEstJobCostInterface3
	{

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/CurrentStatusPresenter/*'/>
		IStatusPresenter CurrentStatusPresenter { get; set; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/StartExportProposal/*'/>
		ExportProposalOptions StartExportProposal(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/ExportProposal/*'/>
		Task<bool> ExportProposal(JobCostSession session, 
			JobCostSetupData2 data,
			JobCostExportSummary2 summary, 
			List<string> listErrorTextLines);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/StartExportBudget/*'/>
		ExportBudgetOptions StartExportBudget(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/ExportBudget/*'/>
		Task<bool> ExportBudget(JobCostSession session, 
								JobCostSetupData2 data,
								JobCostExportSummary2 summary, 
			                    List<string> listErrorTextLines);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/StartExportChangeOrder/*'/>
		ExportChangeOrderOptions StartExportChangeOrder(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/ExportChangeOrder/*'/>
		Task<bool> ExportChangeOrder(JobCostSession session, 
			JobCostSetupData2 data,
			JobCostExportSummary2 summary, 
			List<string> listErrorTextLines);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/CreateJob/*'/>
		bool CreateJob(JobCostSetupData2 data, string strJobNumber);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface4"]/GetVendors/*'/>
		IEnumerable<JobCostVendor> GetVendors(JobCostSetupData2 data);
	}
}
