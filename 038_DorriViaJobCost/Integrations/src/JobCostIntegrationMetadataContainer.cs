using System;

namespace DorriVia.JobCost
{
    /// <summary>
    /// The job cost systems that JobCostIntegrationLoader offers. The ids are those of
    /// JobCostIntegrationIdentifiers, the names those of the plug-in's "could not find" messages.
    /// The outside accounting systems are not in the tree: their type is the stand-in
    /// AccountingSystemIntegration, which refuses to log on.
    /// </summary>
    public sealed class JobCostIntegrationMetadataContainer : IJobCostIntegrationMetadataContainer
    {
        public JobCostIntegrationMetadata S100CMetadata { get; } =
            Metadata(JobCostIntegrationIdentifiers.S100CStringId, "Sage 100 Contractor", typeof(AccountingSystemIntegration));

        public JobCostIntegrationMetadata S300CreMetadata { get; } =
            Metadata(JobCostIntegrationIdentifiers.S300CreStringId, "Sage 300 CRE", typeof(AccountingSystemIntegration));

        public JobCostIntegrationMetadata ConstructionManagementMetadata { get; } =
            Metadata(JobCostIntegrationIdentifiers.ConstructionManagementStringId, "Sage Construction Management", typeof(AccountingSystemIntegration));

        public JobCostIntegrationMetadata IntacctMetadata { get; } =
            Metadata(JobCostIntegrationIdentifiers.IntacctStringId, "Sage Intacct", typeof(AccountingSystemIntegration));

        public JobCostIntegrationMetadata TextMetadata { get; } =
            Metadata(JobCostIntegrationIdentifiers.TextStringId, "Text File", typeof(TextJobCostIntegration));

        private static JobCostIntegrationMetadata Metadata(string stringId, string name, Type type)
        {
            return new JobCostIntegrationMetadata { StringId = stringId, Name = name, Type = type };
        }
    }
}
