/*
 * Implements the job cost integration contract for a text-file target. Setup counts as valid only
 * when the settings XML yields a non-empty file name, log on always succeeds, and export hands
 * that name and the summary to TextExport. Code checks build a three-section layout from the
 * entity length limits and run the formatter for the requested field. List queries return new
 * empty lists, and the session and server-reference methods do nothing. Every setup, start and
 * export call reads the path through FileName.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using DorriVia.Data;

namespace DorriVia.JobCost
{
    /// <summary>
    /// The "Text File" job cost system: writes the estimate's job cost summary to a text file
    /// (TextExport) for the accounting system to import. It has no company, credentials or lists.
    /// The file is named by the company's job cost settings, JcXmlData = &lt;TextFile&gt;path&lt;/TextFile&gt;.
    /// Codes are checked with the job cost formatter against one section per code, as wide as the
    /// estimate's field for it, so a code holds no separators.
    /// </summary>
    public sealed class TextJobCostIntegration : IJobCostIntegration
    {
        public int MaxJobSize => CoverPageInfoEntity.MaximumJobCostJobNumberLength;

        public int MaxCostCodeSize => PhaseEntity.MaximumJobCostCodeLength;

        public int MaxCategorySize => ItemCostCategory.MaximumJobCostCategoryLength;

        public bool SupportJobList => false;

        public bool SupportCostCodeList => false;

        public bool SupportCompanyNameDisplay => false;

        public bool RightJustifyJobDefault => false;

        public bool RightJustifyCostCodeDefault => false;

        public bool RightJustifyCategoryDefault => false;

        public JobCostValidationResult ValidateSetupData(JobCostSetupData setupData)
        {
            // Absent or empty JcXmlData, or an element holding only whitespace, gives length 0 and
            // a failed result with the message.
            var named = FileName(setupData).Length > 0;
            return new JobCostValidationResult { Succeeded = named, Message = named ? string.Empty : "The job cost settings name no text file to export to." };
        }

        public JobCostSetupData SetupAccountingConnection(JobCostSetupData data)
        {
            // ValidSetup simply mirrors ValidateSetupData, so one check decides both.
            data.ValidSetup = ValidateSetupData(data).Succeeded;
            return data;
        }

        public JobCostSetupData LogOn(JobCostSetupData data)
        {
            // A file takes no credentials.
            data.SecurityChecked = true;
            return data;
        }

        public ExportOptions StartExport(JobCostSetupData data, JobCostEstimateStartData estimateData)
        {
            // The result is an ExportOptions2 so it can carry the file name; a caller holding it
            // as ExportOptions must cast to read TextFileName.
            return new ExportOptions2 { StartExport = true, TextFileName = FileName(data) };
        }

        public bool ExportEstimate(JobCostSetupData data, JobCostExportSummary summary)
        {
            // The summary must really be a JobCostExportSummary2, or the cast throws
            // InvalidCastException. The method returns true whenever CreateExportFile does not
            // throw.
            TextExport.CreateExportFile(FileName(data), (JobCostExportSummary2)summary);
            return true;
        }

        public JobCostSetupData UpdateSetupAfterExport(JobCostSetupData data, JobCostExportSummary2 summary)
        {
            return data;
        }

        public JobCostSectionDefinitions SectionFormats(JobCostSetupData data)
        {
            // Section widths come from the same maxima as the Max sizes above, so the layout and
            // those properties always agree.
            var layout = new JobCostSectionDefinitions();
            layout.AddJobSection(MaxJobSize);
            layout.AddCostCodeSection(MaxCostCodeSize);
            layout.AddCategorySection(MaxCategorySize);
            return layout;
        }

        public ValidationInfo ValidateJob(JobCostSetupData data, string code)
        {
            // A fresh layout and formatter are built on every call; nothing is cached between
            // validations.
            return new JobCostFormatter(SectionFormats(data)).FormatCode(code, JobCostFormatFieldType.Job);
        }

        public ValidationInfo ValidateCostCode(JobCostSetupData data, string code)
        {
            return new JobCostFormatter(SectionFormats(data)).FormatCode(code, JobCostFormatFieldType.CostCode);
        }

        public ValidationInfo ValidateCategory(JobCostSetupData data, string code)
        {
            return new JobCostFormatter(SectionFormats(data)).FormatCode(code, JobCostFormatFieldType.Category);
        }

        public IList<JobListData> JobList(JobCostSetupData data) => new List<JobListData>();

        public IList<CostCodeListData> CostCodeList(JobCostSetupData data) => new List<CostCodeListData>();

        public IList<CategoryListData> CategoryList(JobCostSetupData data) => new List<CategoryListData>();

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

        private static string FileName(JobCostSetupData data)
        {
            // Null data or empty XML gives an empty string. XElement.Parse throws on malformed
            // XML, and Value joins all text inside the element before Trim, so "<TextFile>
            // jobs.txt </TextFile>" yields "jobs.txt".
            return string.IsNullOrEmpty(data?.JcXmlData) ? string.Empty : XElement.Parse(data.JcXmlData).Value.Trim();
        }
    }
}
