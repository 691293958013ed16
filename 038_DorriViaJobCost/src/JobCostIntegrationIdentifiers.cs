namespace DorriVia.JobCost
{
    using System;

    /// <summary>
    /// Fixed integration GUIDs. SelectedInterface is checked against these, so a value must never
    /// be changed once settings have been saved with it.
    /// </summary>
    public static class JobCostIntegrationIdentifiers
    {
        /// <summary>
        /// Future consolidation should permit hardcoding of this Guid instead of being defined in more than one place.
        /// </summary>
        public const string S100CStringId = "4FD2B286-41D9-435C-A447-F6322424A320";

        /// <summary>
        /// Future consolidation should permit hardcoding of this Guid instead of being defined in more than one place.
        /// </summary>
        public const string S300CreStringId = "D23CD8D2-5BFA-4A07-A974-0CBEC8D0BBF9";

        /// <summary>
        ///  Intacct's assigned unique identifier for their Job Cost integration component.
        /// </summary>
        public const string IntacctStringId = "08238B25-5B78-4C6D-AEAD-F4B4D36439DF";

        /// <summary>
        /// Construction Management job cost integration ID.
        /// </summary>
        public const string ConstructionManagementStringId = "EF9BC23C-ECF7-4BDB-A709-7B06903CCD9B";

        /// <summary>
        ///  Guid for "Job Cost Text Integration" text file import/export.
        /// </summary>
        public const string TextStringId = "3582c04c-696d-4b5c-8241-685394ba4edd";

        /// <summary>
        /// Future consolidation should permit hardcoding of this Guid instead of being defined in more than one place.
        /// </summary>
        public static readonly Guid S100CId = new Guid(JobCostIntegrationIdentifiers.S100CStringId);

        /// <summary>
        /// Future consolidation should permit hardcoding of this Guid instead of being defined in more than one place.
        /// </summary>
        public static readonly Guid S300CreId = new Guid(JobCostIntegrationIdentifiers.S300CreStringId);

        /// <summary>
        /// Intacct job cost integration GUID.
        /// </summary>
        public static readonly Guid IntacctId = new Guid(JobCostIntegrationIdentifiers.IntacctStringId);

        /// <summary>
        /// Construction Management job cost integration GUID.
        /// </summary>
        public static readonly Guid ConstructionManagementId = new Guid(JobCostIntegrationIdentifiers.ConstructionManagementStringId);
        
        /// <summary>
        /// Text file import/export job cost integration GUID.
        /// </summary>
        public static readonly Guid TextId = new Guid(JobCostIntegrationIdentifiers.TextStringId);
    }
}
