using System;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Specifies the main types of job cost data used to export a particular file format to an external job cost
    /// system.
    /// </summary>
    public class JobCostSetupData2 : JobCostSetupData
    {
        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostSetupData2"]/ProposalExported/*'/>
        public bool ProposalExported { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostSetupData2"]/ProposalLastExported/*'/>
        public DateTime ProposalLastExported { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostSetupData2"]/BudgetExported/*'/>
        public bool BudgetExported { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostSetupData2"]/BudgetLastExported/*'/>
        public DateTime BudgetLastExported { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="JobCostSetupData2"]/ImportVendorsIntoAddressBook/*'/>
        public bool ImportVendorsIntoAddressBook { get; set; }
    }
}
