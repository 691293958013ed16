// Stand-in for the job cost integrations of the outside accounting systems (Sage 100 Contractor, Sage 300 CRE, Sage Construction Management, Sage Intacct), which are not in the tree; built into DorriVia.JobCost.Integrations.
using System.Collections.Generic;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Loads, so the system can be selected, and refuses to log on: its setup data never validates,
    /// its LogOn leaves the security check unset, and whatever needs the system throws.
    /// </summary>
    public sealed class AccountingSystemIntegration : IJobCostIntegration
    {
        private const string Refusal = "The accounting system's job cost integration is not in this build: it cannot log on.";

        public int MaxJobSize => 0;

        public int MaxCostCodeSize => 0;

        public int MaxCategorySize => 0;

        public bool SupportJobList => false;

        public bool SupportCostCodeList => false;

        public bool SupportCompanyNameDisplay => false;

        public bool RightJustifyJobDefault => false;

        public bool RightJustifyCostCodeDefault => false;

        public bool RightJustifyCategoryDefault => false;

        public JobCostValidationResult ValidateSetupData(JobCostSetupData setupData) => new JobCostValidationResult { Message = Refusal };

        public JobCostSetupData LogOn(JobCostSetupData data)
        {
            data.SecurityChecked = false;
            return data;
        }

        public JobCostSetupData SetupAccountingConnection(JobCostSetupData data) => throw new JobCostIntegrationException(Refusal);

        public ExportOptions StartExport(JobCostSetupData data, JobCostEstimateStartData estimateData) => throw new JobCostIntegrationException(Refusal);

        public bool ExportEstimate(JobCostSetupData data, JobCostExportSummary summary) => throw new JobCostIntegrationException(Refusal);

        public JobCostSetupData UpdateSetupAfterExport(JobCostSetupData data, JobCostExportSummary2 summary) => throw new JobCostIntegrationException(Refusal);

        public JobCostSectionDefinitions SectionFormats(JobCostSetupData data) => throw new JobCostIntegrationException(Refusal);

        public ValidationInfo ValidateJob(JobCostSetupData data, string code) => throw new JobCostIntegrationException(Refusal);

        public ValidationInfo ValidateCostCode(JobCostSetupData data, string code) => throw new JobCostIntegrationException(Refusal);

        public ValidationInfo ValidateCategory(JobCostSetupData data, string code) => throw new JobCostIntegrationException(Refusal);

        public IList<JobListData> JobList(JobCostSetupData data) => throw new JobCostIntegrationException(Refusal);

        public IList<CostCodeListData> CostCodeList(JobCostSetupData data) => throw new JobCostIntegrationException(Refusal);

        public IList<CategoryListData> CategoryList(JobCostSetupData data) => throw new JobCostIntegrationException(Refusal);

        public void AddServerReference()
        {
        }

        public void RemoveServerReference()
        {
        }

        public void CloseSession()
        {
        }

        public void Dispose()
        {
        }
    }
}
