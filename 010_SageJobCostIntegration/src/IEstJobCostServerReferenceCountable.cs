namespace Sage.JobCostIntegration
{
	/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostServerReferenceCountable"]/IEstJobCostServerReferenceCountable/*'/>
	public interface IEstJobCostServerReferenceCountable : IEstJobCostInterface3
	{
		#region Methods

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostServerReferenceCountable"]/AddServerReference/*'/>
		void AddServerReference();

		/// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="IEstJobCostServerReferenceCountable"]/RemoveServerReference/*'/>
		void RemoveServerReference();

		#endregion //Methods
	}
}
