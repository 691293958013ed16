namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="InterfaceWindows"]/IEstJobCostInterfaceWindows/*'/>
	public interface IEstJobCostInterfaceWindows
	{
		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="InterfaceWindows"]/ShowJobCostJobWindow/*'/>
		string ShowJobCostJobWindow(JobCostSetupData data);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="InterfaceWindows"]/ShowJobCostCodeWindow/*'/>
		string ShowJobCostCodeWindow(JobCostSetupData data, string jobNumber, string initialCostCode);

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="InterfaceWindows"]/ShowJobCostCategoryWindow/*'/>
		string ShowJobCostCategoryWindow(JobCostSetupData data, string jobNumber, string initialCategory);
	}
}
