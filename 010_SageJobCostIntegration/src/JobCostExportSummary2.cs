/*
 * Extends the export summary with a typed ExportOptions2 reference that is never left null. Each
 * constructor calls Initialize last. When no options are given, or null is passed, Initialize
 * supplies a default ExportOptions2.
 */
namespace Sage.JobCostIntegration
{
    /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostExportSummary2"]/JobCostExportSummary2/*'/>
    public class JobCostExportSummary2 : JobCostExportSummary
    {
        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostExportSummary2"]/ctor3/*'/>
        public JobCostExportSummary2(IEstJobCostInterface2 jobCostInterface) : base(jobCostInterface)
        {
            Initialize();
        }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostExportSummary2"]/ctor4/*'/>
        public JobCostExportSummary2(IEstJobCostInterface2 jobCostInterface, ExportOptions2 options) : base(jobCostInterface, options)
        {
            // Options2 is assigned before Initialize so that a null argument is still replaced by
            // defaults. Assigning it afterwards could leave Options2 null.
            Options2 = options;
            Initialize();
        }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostExportSummary2"]/Options2/*'/>
        public ExportOptions2 Options2 { get; private set; }

        private void Initialize()
        {
            if (Options2 == null)
            {
                Options2 = new ExportOptions2();
            }
        }
    }
}
