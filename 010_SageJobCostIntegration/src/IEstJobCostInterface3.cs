namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/IEstJobCostInterface3/*'/>
	public interface IEstJobCostInterface3 : IEstJobCostInterface2
	{
		#region Properties

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/SupportJobList/*'/>
		bool SupportJobList { get; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/SupportCostCodeList/*'/>
		bool SupportCostCodeList { get; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/SupportCompanyNameDisplay/*'/>
		bool SupportCompanyNameDisplay { get; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/RightJustifyJobDefault/*'/>
		bool RightJustifyJobDefault { get; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/RightJustifyCostCodeDefault/*'/>
		bool RightJustifyCostCodeDefault { get; }

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/RightJustifyCategoryDefault/*'/>
		bool RightJustifyCategoryDefault { get; }

		#endregion //Properties

		#region Methods

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostInterface3"]/UpdateSetupAfterExport/*'/>
		JobCostSetupData UpdateSetupAfterExport(JobCostSetupData data, JobCostExportSummary2 summary);

		#endregion //Methods
	}
}
