namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IStatusPresenter"]/IStatusPresenter/*'/>
	public interface IStatusPresenter
	{
		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IStatusPresenter"]/UpdateStatus/*'/>
		void UpdateStatus(string strText);
	}
}
