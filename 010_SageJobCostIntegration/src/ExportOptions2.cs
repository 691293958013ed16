using System;

namespace Sage.JobCostIntegration
{
    /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/ExportOptions2/*'/>
    public class ExportOptions2 : ExportOptions
    {
        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/MiscWBSType/*'/>
        public enum MiscWBSType
        {
            /// <summary>
            /// Both values are negative, so they cannot clash with a real zero-based WBS index
            /// stored in the same int properties.
            /// </summary>
            None = -2,
            Location = -1
        }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/ctor/*'/>
        public ExportOptions2()
        {
            // -1 equals MiscWBSType.Location, not MiscWBSType.None (-2), so a new instance starts
            // with Location for both Misc values.
            Misc1WBSIndex = -1;

            // Set separately from Misc1WBSIndex; changing one default does not change the other.
            Misc2WBSIndex = -1;
        }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/Misc1WBSIndex/*'/>
        public int Misc1WBSIndex { get; set; }

        /// <summary>
        /// Specifies the index of the WBS item to use to populate the Misc2 value for each export line.
        /// </summary>
        public int Misc2WBSIndex { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/TextFileName/*'/>
        public string TextFileName { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/TransactionDate/*'/>
        public DateTime? TransactionDate { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/JobId/*'/>
        public string JobId { get; set; }

        /// <include file="Documentation/EstimatingJobCostExportExtensionDocs.xml" path='docs/members[@name="ExportOptions2"]/ReportFileName/*'/>
        public string ReportFileName { get; set; }

		/// <summary>
		/// Specifies whether crew units are converted during the export.
		/// </summary>
		public bool ConvertCrewUnits { get; set; }
	}
}
