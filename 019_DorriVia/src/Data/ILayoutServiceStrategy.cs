/*
 * Declares reads of report, spreadsheet and estimate grid layouts. Report and spreadsheet layouts
 * each have an unfiltered read and a shared-plus-current-user read. Each can also be looked up by
 * int id, or by name with a shared flag. Their details come from a separate read by layout id.
 * Default spreadsheet layouts and the current user's grid layout have their own reads.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface ILayoutServiceStrategy : IEntityServiceStrategy
    {
        ReportLayoutEntityCollection ReadReportLayouts();
        ReportLayoutEntityCollection ReadSharedAndCurrentUserReportLayouts();
        ReportLayoutEntity ReadReportLayout(int layoutId);
        ReportLayoutEntity ReadReportLayout(string reportType, string name, bool shared);
        ReportLayoutDetailEntity ReadReportLayoutDetail(int layoutId);
        SpreadsheetLayoutEntityCollection ReadSpreadsheetLayouts();
        SpreadsheetLayoutEntityCollection ReadSharedAndCurrentUserSpreadsheetLayouts();
        DefaultSpreadsheetLayoutEntityCollection ReadDefaultSpreadsheetLayouts();
        DefaultSpreadsheetLayoutEntityCollection ReadCurrentUserDefaultSpreadsheetLayouts();
        SpreadsheetLayoutEntity ReadSpreadsheetLayout(int layoutId);
        SpreadsheetLayoutEntity ReadSpreadsheetLayout(string name, bool shared);
        SpreadsheetLayoutDetailEntity ReadSpreadsheetLayoutDetail(int layoutId);
        EstimateGridLayoutEntityCollection ReadEstimateGridLayouts();
        EstimateGridLayoutEntity ReadEstimateGridLayout(int layoutId);
        EstimateGridLayoutCurrentEntity ReadCurrentUserEstimateGridLayout();
    }
}
