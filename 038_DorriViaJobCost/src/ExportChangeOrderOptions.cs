/*
 * Change order export settings on top of ExportOptions2. Every member is an unchecked
 * auto-property, so its own values start at null, false or File until a caller assigns them.
 */
using System.Collections.Generic;

using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public sealed class ExportChangeOrderOptions : ExportOptions2
    {
        public enum ReportOptions
        {
            File,
            None
        }

        public string JobNumber { get; set; }

        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }

        public WbsDefinition SortLevelUsedAsChangeOrderID { get; set; }
        /// <summary>
        /// The sequence is stored as given. Nothing here copies it, trims it or checks it for null.
        /// </summary>
        public IEnumerable<string> SelectedChangeOrderIDs { get; set; }

        public string NonAllocatedAddOnChangeOrderID { get; set; }
        public string NonAllocatedAddOnPhase { get; set; }

        public ReportOptions ReportOption { get; set; }
    }
}
