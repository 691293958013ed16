/*
 * Proposal export settings on top of ExportOptions2, held in unchecked auto-properties.
 */
using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public sealed class ExportProposalOptions : ExportOptions2
    {
        public enum CreateProposalByOptions
        {
            CostCode,
            BidItem
        }

        public enum ReportOptions
        {
            File,
            None
        }

        public string JobNumber { get; set; }

        /// <summary>
        /// Starts as CostCode, the enum's zero member. SortLevelUsedAsBidItem stays null until it
        /// is assigned.
        /// </summary>
        public CreateProposalByOptions CreateProposalByOption { get; set; }
        public WbsDefinition SortLevelUsedAsBidItem { get; set; }

        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }

        public ReportOptions ReportOption { get; set; }
    }
}
