/*
 * Defines export option, summary, setup and vendor types and the versioned interfaces a job cost
 * implementation provides, in which each export kind has a Start call returning options and an
 * asynchronous Export call taking a summary and a list of error text lines. TextExport turns a
 * JobCostExportSummary2 into a quoted, comma-separated transfer file and returns line counts and
 * an amount total in TextTotals. ExportErrorsWindowViewModel holds error lines for display, can
 * save them to a file the user picks, and raises CloseViewEvent when its OK command runs.
 */
using Sage.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Budget settings, the return type of StartExportBudget; adds a job number, an optional
    /// WbsDefinition treated as phase, and a report choice to ExportOptions2.
    /// </summary>
    public class ExportBudgetOptions : ExportOptions2
    {
        public string JobNumber { get; set; }
        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }
        public enum ReportOptions { File, None }
        public ExportBudgetOptions.ReportOptions ReportOption { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Change order settings returned by StartExportChangeOrder; besides the phase level it names a
    /// WbsDefinition for change order IDs, the selected IDs, and an ID and phase for non-allocated
    /// add-ons. SelectedChangeOrderIDs is null until assigned.
    /// </summary>
    public class ExportChangeOrderOptions : ExportOptions2
    {
        public string JobNumber { get; set; }
        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsChangeOrderID { get; set; }
        public IEnumerable<string> SelectedChangeOrderIDs { get; set; }
        public string NonAllocatedAddOnChangeOrderID { get; set; }
        public string NonAllocatedAddOnPhase { get; set; }
        public enum ReportOptions { File, None }
        public ExportChangeOrderOptions.ReportOptions ReportOption { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Proposal settings returned by StartExportProposal; CreateProposalByOption chooses between
    /// cost code and bid item.
    /// </summary>
    public class ExportProposalOptions : ExportOptions2
    {
        public string JobNumber { get; set; }
        public enum CreateProposalByOptions { CostCode, BidItem }
        public ExportProposalOptions.CreateProposalByOptions CreateProposalByOption { get; set; }
        public WbsDefinition SortLevelUsedAsBidItem { get; set; }
        public bool IncludeSortLevelAsPhase { get; set; }
        public WbsDefinition SortLevelUsedAsPhase { get; set; }
        public enum ReportOptions { File, None }
        public ExportProposalOptions.ReportOptions ReportOption { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Adds ExportOptions2 to the summary so TextExport can read the transaction date and other
    /// options from it.
    /// </summary>
    public class JobCostExportSummary2 : JobCostExportSummary
    {
        /// <summary>
        /// The private setter is used only by the constructors and Initialize, so after
        /// construction this is never null.
        /// </summary>
        public ExportOptions2 Options2 { get; private set; }
        public JobCostExportSummary2(IEstJobCostInterface2 jobCostInterface) : base(jobCostInterface)
        {
            this.Initialize();
        }

        /// <summary>
        /// The same options object goes to the base constructor and to Options2; a null argument
        /// leaves Options2 to be replaced by defaults in Initialize.
        /// </summary>
        public JobCostExportSummary2(IEstJobCostInterface2 jobCostInterface, ExportOptions2 options)
            : base(jobCostInterface, options)
        {
            this.Options2 = options;
            this.Initialize();
        }

        /// <summary>
        /// Falls back to a fresh ExportOptions2, with both Misc indexes at -1, so TextExport can
        /// read Options2 without a null check.
        /// </summary>
        private void Initialize()
        {
            if (this.Options2 == null)
            {
                this.Options2 = new ExportOptions2();
            }
        }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Adds capability flags, right-justify defaults for job, cost code and category, and a hook
    /// that takes setup data plus the export summary and returns setup data.
    /// </summary>
    public interface IEstJobCostInterface3 : IEstJobCostInterface2, IEstimatingExtension, IDisposable
    {
        bool SupportJobList { get; }
        bool SupportCostCodeList { get; }
        bool SupportCompanyNameDisplay { get; }
        bool RightJustifyJobDefault { get; }
        bool RightJustifyCostCodeDefault { get; }
        bool RightJustifyCategoryDefault { get; }
        JobCostSetupData UpdateSetupAfterExport(JobCostSetupData data, JobCostExportSummary2 summary);
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Each export kind is a pair: a Start call that builds options from the session and setup
    /// data, and an asynchronous Export call that takes the summary and a list of error text lines
    /// and reports success as a bool.
    /// </summary>
    public interface IEstJobCostInterface4 : IEstJobCostInterface3, IEstJobCostInterface2, IEstimatingExtension, IDisposable
    {
        ExportProposalOptions StartExportProposal(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);
        Task<bool> ExportProposal(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary, List<string> listErrorTextLines);

        ExportBudgetOptions StartExportBudget(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);
        Task<bool> ExportBudget(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary, List<string> listErrorTextLines);

        ExportChangeOrderOptions StartExportChangeOrder(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);
        Task<bool> ExportChangeOrder(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary, List<string> listErrorTextLines);
        bool CreateJob(JobCostSetupData2 data, string strJobNumber);
        IEnumerable<JobCostVendor> GetVendors(JobCostSetupData2 data);
        /// <summary>
        /// Read-write slot for an IStatusPresenter, whose UpdateStatus takes one line of progress
        /// text.
        /// </summary>
        IStatusPresenter CurrentStatusPresenter { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Adds export flags and timestamps for proposal and budget, and whether vendors are imported
    /// into the address book.
    /// </summary>
    public class JobCostSetupData2 : JobCostSetupData
    {
        public bool ProposalExported { get; set; }
        /// <summary>
        /// Remains DateTime.MinValue until assigned, as does BudgetLastExported.
        /// </summary>
        public DateTime ProposalLastExported { get; set; }
        public bool BudgetExported { get; set; }
        public DateTime BudgetLastExported { get; set; }

        public bool ImportVendorsIntoAddressBook { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Vendor record returned by GetVendors; every field is a string and none is initialized, so
    /// any may be null.
    /// </summary>
    public class JobCostVendor
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string ContactName { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string PhoneNumber { get; set; }
        public string PagerPhoneNumber { get; set; }
        public string FaxPhoneNumber { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string HomePhoneNumber { get; set; }
        public string EmailAddress { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Adds AddServerReference and RemoveServerReference on top of IEstJobCostInterface3.
    /// </summary>
    public interface IEstJobCostServerReferenceCountable : IEstJobCostInterface3, IEstJobCostInterface2, IEstimatingExtension, IDisposable
    {
        void AddServerReference();
        void RemoveServerReference();
    }
}
namespace Sage.JobCostIntegration
{
    public class ExportOptions2 : ExportOptions
    {
        /// <summary>
        /// Named values for the Misc indexes: -2 for None and -1 for Location, so the constructor's
        /// -1 default equals Location.
        /// </summary>
        public enum MiscWBSType { None = -2, Location = -1 }
        public int Misc1WBSIndex { get; set; }
        public int Misc2WBSIndex { get; set; }
        public string TextFileName { get; set; }
        /// <summary>
        /// Null makes TextExport stamp lines with the current date instead.
        /// </summary>
        public DateTime? TransactionDate { get; set; }
        public string JobId { get; set; }
        public string ReportFileName { get; set; }
        public bool ConvertCrewUnits { get; set; }
        public ExportOptions2()
        {
            this.Misc1WBSIndex = -1;
            this.Misc2WBSIndex = -1;
        }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Writes the transfer file: comment header and a job line, then either P and C lines, or, when
    /// GenerateExtras is set, C lines grouped by sort level with an E line before each group.
    /// </summary>
    public static class TextExport
    {
        public static TextTotals CreateExportFile(string textFileName, JobCostExportSummary2 summary)
        {
            // A null or empty name is rejected before anything is created on disk.
            if (string.IsNullOrEmpty(textFileName))
            {
                throw new ArgumentException(Resources.Strings.TextExport_CreateExportFile_TextFileEmptyError, "textFileName");
            }

            if (summary == null)
            {
                throw new ArgumentNullException("summary");
            }

            var totals = new TextTotals();
            // The date is formatted once as eight digits, two for month, two for day and four for
            // year, with invariant culture, and reused on every P and C line.
            var trandDate = (summary.Options2.TransactionDate ?? DateTime.Now).ToString("MMddyyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            // File.CreateText replaces any existing file; the using block closes it even if
            // writing a line throws.
            using (var outputFile = File.CreateText(textFileName))
            {
                GenerateHeadingLines(summary, outputFile);

                // When GenerateExtras is false, production unit details become P lines and
                // estimate details C lines, each in source order.
                if (!summary.Options2.GenerateExtras)
                {
                    // Comparing the absolute value with double.Epsilon lets through any value
                    // other than zero, so only non-zero production units are written; NaN fails
                    // the comparison and is skipped too.
                    foreach (var detail in summary.ProductionUnitDetails.Where(d => Math.Abs(d.ProductionUnit - 0.0000) > double.Epsilon))
                    {
                        GeneratePhaseLine(detail, totals, trandDate, outputFile);
                    }

                    // A detail is kept if either amount or unit is non-zero; one with both zero
                    // writes no line and adds nothing to the totals.
                    foreach (var detail in summary.EstimateDetails.Where(d => Math.Abs(d.Amount - 0.0000) > double.Epsilon || Math.Abs(d.Unit - 0.0000) > double.Epsilon))
                    {
                        GenerateCostLine(detail, totals, trandDate, outputFile);
                    }
                }
                else
                {
                    // The key pairs the sort level value with an arrival counter, so details sort
                    // by sort level, keep their source order within a level, and equal sort values
                    // never clash as duplicate keys. Example: values B, A, B get counters 0, 1, 2
                    // and come out as (A,1), (B,0), (B,2).
                    var sortedDetails = new SortedDictionary<Tuple<string, int>, JobCostExportEstimateDetails>();
                    int count = 0;
                    foreach (var detail in summary.EstimateDetails.Where(d => Math.Abs(d.Amount - 0.0000) > double.Epsilon || Math.Abs(d.Unit - 0.0000) > double.Epsilon))
                    {
                        sortedDetails.Add(new Tuple<string, int>(detail.SortLevelValue, count++), detail);
                    }

                    var currentSort = string.Empty;
                    foreach (var record in sortedDetails)
                    {
                        // An E line is written whenever the sort value differs from the previous
                        // record's, which with sorted keys means once at the start of each group.
                        if (record.Key.Item1 != currentSort)
                        {
                            GenerateExtraLine(record.Value, outputFile);
                            currentSort = record.Key.Item1;
                        }

                        // Every kept detail still gets a C line, which is what feeds the totals.
                        GenerateCostLine(record.Value, totals, trandDate, outputFile);
                    }
                }
            }

            // In extras mode no P lines are written, so ProductionUnitLines stays 0.
            return totals;
        }

        /// <summary>
        /// Writes three semicolon comment lines, the second dated with the invariant short date
        /// pattern, then the job line marked with an asterisk.
        /// </summary>
        private static void GenerateHeadingLines(JobCostExportSummary2 summary, StreamWriter outputFile)
        {
            outputFile.WriteLine("; Estimate to Job Cost Transfer File");
            outputFile.WriteLine("; Created:  " + DateTime.Now.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo));
            outputFile.WriteLine(";");

            // Job line fields in order: identifier, description, address, city, state, postal
            // code, five empty quoted fields, unquoted job size, size units. PostalCode is written
            // without PrepareForExport.
            var jobLine = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "\"*\",\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"\",\"\",\"\",\"\",\"\",{6},\"{7}\"",
                PrepareForExport(summary.JobIdentifier),
                PrepareForExport(summary.JobDescription),
                PrepareForExport(summary.Address),
                PrepareForExport(summary.City),
                PrepareForExport(summary.State),
                summary.PostalCode,
                summary.JobSize,
                PrepareForExport(summary.JobSizeUnits));

            outputFile.WriteLine(jobLine);
        }

        /// <summary>
        /// P line: cost code, description, an empty field, the unquoted date, production units to
        /// two decimals, unit description; for example 12.5 is written as 12.50 and 3 as 3.00. Each
        /// call counts one production unit line.
        /// </summary>
        private static void GeneratePhaseLine(JobCostExportProductionUnitDetail detail, TextTotals totals, string trandDate, StreamWriter outputFile)
        {
            totals.ProductionUnitLines++;
            var line = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "\"P\",\"{0}\",\"{1}\",\"\",{2},{3:0.00},\"{4}\"",
                PrepareForExport(detail.CostCode),
                PrepareForExport(detail.Description),
                trandDate,
                detail.ProductionUnit,
                PrepareForExport(detail.UnitDescription));
            outputFile.WriteLine(line);
        }

        /// <summary>
        /// C line: cost code, empty description slot, category, date, units and amount both to two
        /// decimals. The total adds the unrounded double, so it can differ from the written values:
        /// two amounts of 1.004 are each written as 1.00 but sum to 2.008.
        /// </summary>
        private static void GenerateCostLine(JobCostExportEstimateDetails detail, TextTotals totals, string trandDate, StreamWriter outputFile)
        {
            totals.EstimateLines++;
            totals.EstimateAmount += detail.Amount;
            var line = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "\"C\",\"{0}\",\"\",\"{1}\",{2},{3:0.00},\"{4}\",{5:0.00}",
                PrepareForExport(detail.CostCode),
                PrepareForExport(detail.CategoryValue),
                trandDate,
                detail.Unit,
                PrepareForExport(detail.UnitDescription),
                detail.Amount);
            outputFile.WriteLine(line);
        }

        /// <summary>
        /// The E line carries only the sort level value and description and leaves the totals
        /// unchanged.
        /// </summary>
        private static void GenerateExtraLine(JobCostExportEstimateDetails detail, StreamWriter outputFile)
        {
            var extraLine = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "\"E\",\"{0}\",\"{1}\"",
                PrepareForExport(detail.SortLevelValue),
                PrepareForExport(detail.SortLevelDescription));
            outputFile.WriteLine(extraLine);
        }

        /// <summary>
        /// Each double quote becomes two single quotes so a value cannot end its quoted field
        /// early, for example 12" pipe becomes 12'' pipe. A null value throws
        /// NullReferenceException.
        /// </summary>
        private static string PrepareForExport(string exportValue)
        {
            return exportValue.Replace("\"", "''");
        }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Tally returned by CreateExportFile: counts of C and P lines and the sum of C-line amounts.
    /// </summary>
    public class TextTotals
    {
        public int EstimateLines { get; set; }
        public int ProductionUnitLines { get; set; }
        public double EstimateAmount { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// One check on setup data, answered with a success flag and a message.
    /// </summary>
    public interface IValidateSetupDataInterface
    {
        ValidationResult ValidateSetupData(JobCostSetupData setupData);
    }
}
namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Succeeded defaults to false and Message to null until set.
    /// </summary>
    public class ValidationResult
    {
        public bool Succeeded { get; set; }

        public string Message { get; set; }
    }
}
namespace Sage.JobCostIntegration
{
    public interface IStatusPresenter
    {
        /// <summary>
        // Little hint to provider UI progress
        /// </summary>
        void UpdateStatus(string strText);
    }
}
namespace Sage.JobCostIntegration
{
    using MVVMInfrastructure.Commands;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;

    using MVVMInfrastructure.Events;
    using MVVMInfrastructure.ViewModels;
    using System.Windows.Forms;

    /// <summary>
    /// Backs the export errors window, which takes this as its DataContext and closes when
    /// CloseViewEvent fires.
    /// </summary>
    public class ExportErrorsWindowViewModel : ViewModelBase
    {
        private ObservableCollection<string> _listErrorTextLines;
        private RelayCommand _cmdExportToFileCommand;
        private RelayCommand _cmdOKCommand;

        /// <summary>
        /// The lines are copied into a new ObservableCollection; a null sequence makes its
        /// constructor throw ArgumentNullException.
        /// </summary>
        public ExportErrorsWindowViewModel(IEnumerable<string> listErrorTextLines)
        {
            this.ErrorTextLines = new ObservableCollection<string>(listErrorTextLines);
        }

        /// <summary>
        /// Raised by OKCommand with DialogResult true; if no handler is attached OK does nothing.
        /// </summary>
        public event CloseViewEventHandler CloseViewEvent;

        public ObservableCollection<string> ErrorTextLines
        {
            get { return _listErrorTextLines; }
            private set { _listErrorTextLines = value; RaisePropertyChanged(nameof(ErrorTextLines)); }
        }

        /// <summary>
        /// Shows a save dialog that starts in the Personal folder and asks before overwriting;
        /// cancelling or a blank name writes nothing.
        /// </summary>
        private void ExportToFile()
        {
            using (var dlgSave = new SaveFileDialog())
            {
                dlgSave.CreatePrompt = false;
                dlgSave.OverwritePrompt = true;
                dlgSave.DefaultExt = Resources.Strings.DefaultReportFileExtension;
                dlgSave.Filter = Resources.Strings.SelectReportFileFilter;
                dlgSave.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlgSave.Title = Resources.Strings.SelectReportFileTitle;
                dlgSave.FileName = Resources.Strings.DefaultReportFilename;

                if (dlgSave.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(dlgSave.FileName))
                {
                    var strFileName = dlgSave.FileName;

                    try
                    {
                        using (var outputFile = File.CreateText(strFileName))
                        {
                            // A dashed rule is written before every line but the first, so N lines
                            // give N-1 rules; for example 3 errors produce 5 WriteLine calls.
                            bool boISFirst = true;
                            foreach (var strErrorTextLine in ErrorTextLines)
                            {
                                if (!boISFirst)
                                {
                                    outputFile.WriteLine("----------------------------------------------------------------------------------------------------------");                                    
                                }

                                outputFile.WriteLine(strErrorTextLine);

                                boISFirst = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure creating or writing the file is shown in a message box with
                        // the path and exception text instead of being thrown out of the command.
                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Strings.CouldNotCreateReportErrorFormat, strFileName, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Created on first read and cached, so every binding gets the same instance; its predicate
        /// always returns true.
        /// </summary>
        public RelayCommand ExportToFileCommand
        {
            get 
            {
                var command = _cmdExportToFileCommand;
                if (command == null)
                {
                    command = new RelayCommand(
                        (o) =>
                        {
                            this.ExportToFile();
                        },
                        (o) =>
                        {
                            return true;
                        });

                    _cmdExportToFileCommand = command;
                }

                return command;
            }
        }

        public RelayCommand OKCommand
        {
            get
            {
                var command = _cmdOKCommand;
                if (command == null)
                {
                    command = new RelayCommand(
                        (o) =>
                        {
                            // The handler is copied to a local before the null check, so an
                            // unsubscribe between the check and the call cannot leave it null.
                            var eh = this.CloseViewEvent;
                            if (eh != null)
                            {
                                eh(this, new CloseViewEventHandlerArgs() { DialogResult = true });
                            }
                        },
                        (o) =>
                        {
                            return true;
                        });

                    _cmdOKCommand = command;
                }

                return command;
            }
        }
    }
}
