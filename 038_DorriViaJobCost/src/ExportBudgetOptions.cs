/*
 * Budget export settings layered on ExportOptions2. Its own members are unchecked auto-properties
 * that start at null, false and File.
 */
using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public sealed class ExportBudgetOptions : ExportOptions2
    {
        public enum ReportOptions
        {
            File,
            None
        }

        public string JobNumber { get; set; }

        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }

        public ReportOptions ReportOption { get; set; }
    }
}
