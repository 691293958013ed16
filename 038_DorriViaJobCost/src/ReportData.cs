using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Report data.
	/// </summary>
	public sealed class ReportData
	{
		/// <summary>
		/// Maintains lines for report usage.
		/// </summary>
		private List<ReportLine> lines;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportData"/> class.
		/// </summary>
		/// <param name="summary">Export summary.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S3928:Parameter names used into ArgumentException constructors should match an existing one ", Justification = "Ignoring but we should fix.")]
		public ReportData(JobCostExportSummary summary)
		{
			// Lines are built at once. Summary must not be null, which CreateReport checks before
			// constructing.
			Summary = summary;
			ProcessList();
		}

		/// <summary>
		/// Gets the lines.
		/// </summary>
		/// <value>The lines.</value>
		public IList<ReportLine> Lines
		{
			get
			{
				// Returns the live list itself, so changes made through it alter this report.
				return lines;
			}
		}

		/// <summary>
		/// Gets the grand total.
		/// </summary>
		/// <value>The grand total.</value>
		public double GrandTotal
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the transaction count.
		/// </summary>
		/// <value>The transaction count.</value>
		public int TransactionCount
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the summary.
		/// </summary>
		/// <value>The summary.</value>
		private JobCostExportSummary Summary
		{
			get;
		}

		/// <summary>
		/// Creates the report.
		/// </summary>
		/// <param name="strHeadingText">The length header text.</param>
		/// <param name="strSortLevel2LabelText">The length sort level2 label text.</param>
		/// <param name="summary">The summary.</param>
		/// <param name="reportFileName">Name of the report file.</param>
		/// <param name="tranDate">The transaction date.</param>
		/// <param name="useIntacctTerminology">If set to <c>true</c> then uses Intacct terminology in reports; otherwise, uses CM terminology.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Duplication", "S1871:Two branches in a conditional structure should not have exactly the same implementation", Justification = "Both are needed.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1075:URIs should not be hardcoded", Justification = "It's a spacer.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304: Specify CultureInfo", Justification = "Will refactor later."),
		System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305: Specify IFormatProvider", Justification = "Will refactor later.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Normal Code Smell", "S127:\"for\" loop stop conditions should be invariant", Justification = "Will refactor later.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S3776:Cognitive Complexity of methods should not be too high", Justification = "Not sure what to do")]
		public static void CreateReport(string strHeadingText, string strSortLevel2LabelText, JobCostExportSummary summary, string reportFileName, DateTime tranDate, bool useIntacctTerminology = false)
		{
			// Set default header text.
			var transactionOrEntryText = useIntacctTerminology ? "Intacct Entries" : "JC Transactions";
			var defaultHeadingText = "\t\t\t Generate " + transactionOrEntryText;
    
			// Validate the input
			if (summary == null)
			{
				// Checked before the file is created, so a null summary leaves no empty report
				// file.
				throw new ArgumentNullException("summary");
			}
    
			// Get the list of lines to be output to the report.
			var reportData = new ReportData(summary);
    
			// Now create the report.
			using (StreamWriter tw = File.CreateText(reportFileName))
			{
				if (!string.IsNullOrEmpty(summary.CompanyName))
				{
					tw.WriteLine(summary.CompanyName);
				}

				// Write the heading text.
				tw.WriteLine(string.IsNullOrEmpty(strHeadingText) ? defaultHeadingText : strHeadingText);
    
				// Write the estimate name
				if (!string.IsNullOrEmpty(summary.EstimateName))
				{
					// Estimate name is centered at 70 columns.
					const int width = 37;
            
					// Centres the name near column 37, e.g. 20 characters get 37 - 10 = 27 leading
					// spaces. A name of 74 or more characters is written flush left.
					int count = width - (summary.EstimateName.Length / 2);

					if (count > 0)
					{
						string strTemp = new string(' ', count);
						tw.WriteLine(strTemp + summary.EstimateName);
					}
					else
					{
						tw.WriteLine(summary.EstimateName);
					}
				}

				tw.WriteLine(string.Empty);
    
				// Write the job number and tran date.
				var projectOrJobText = useIntacctTerminology ? "Project" : "Job";
				var transactionOrEntryActualText = useIntacctTerminology ? "Entry" : "Transaction";
				var strJobIdentifier = string.Format(CultureInfo.CurrentCulture, "{0} number:  {1}", projectOrJobText, summary.JobIdentifier);
				var strTransactionDate = string.Format(CultureInfo.CurrentCulture, "{0} date:  {1:G}", transactionOrEntryActualText, tranDate);
				// Job number left-aligned in 30 columns and date right-aligned in 40 gives 70
				// columns, the same width as the separator line and totals.
				tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, -30}{1, 40}", strJobIdentifier, strTransactionDate));
    
				// Loop through all the lines.
				bool headerWritten = false;
				var strCurrSortLevel2Value = string.Empty;
				var strCurrPhase = string.Empty;
				// Lines arrive sorted by sort level 2 value, then phase, then category. The change
				// detection below depends on that order to write each group and phase heading
				// once.
				foreach (var line in reportData.Lines)
				{
					// Write the sort level 2 value.
					if (!string.IsNullOrEmpty(strSortLevel2LabelText) && line.SortLevel2Value != strCurrSortLevel2Value)
					{
						// Separate a line from the previous
						tw.WriteLine(string.Empty);  // EC, CA, etc.
						tw.WriteLine("======================================================================");
						tw.WriteLine(strSortLevel2LabelText + line.SortLevel2Value);
    
						// Reset the current values to force new headers
						strCurrSortLevel2Value = line.SortLevel2Value;
						// Resetting the phase makes it print again under a new group, even when it
						// matches the last phase of the previous group.
						strCurrPhase = string.Empty;
						headerWritten = false;
					}
    
					// Write the header for the report.
					if (!headerWritten)
					{
						tw.WriteLine(string.Empty);
						tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, -30}{1,20}{2,20}", "Phase", "Units", "Amount"));

						// Note that the header has been written.
						headerWritten = true;
					}
    
					// Write the phase, if different from last.
					if (string.Compare(strCurrPhase, line.Phase, true, CultureInfo.CurrentCulture) != 0)
					{
						tw.WriteLine(string.Empty);  // 10-303, D, etc.
						tw.WriteLine(line.Phase);
						strCurrPhase = line.Phase;
					}

					string units = string.Empty;
					// Zero units or amounts are left blank instead of printing 0.00.
					if (Math.Abs(line.Units) > 0)
					{
						units = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00}", line.Units);
					}

					string amount = string.Empty;
					if (Math.Abs(line.Amount) > 0)
					{
						// Example, "(1,234.46)"
						amount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00;(#,0.00)}", line.Amount);
					}

					// Write the line.
					string strCategory = line.Category;
					if (string.IsNullOrEmpty(strCategory))
					{
						// Production unit lines carry an empty category and print under this
						// label.
						strCategory = "Phase qty";
					}
					
					// A 10-space indent, a 20-column category, then units and amount right-aligned
					// in 20 columns each gives 70 columns.
					tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, 10}{1, -20}{2, 20}{3, 20}", string.Empty, strCategory, units, amount));
				}

				tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, 70}", "___________________"));

				// Write out the totals.
				var strGrandTotal = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00;(#,0.00)}", reportData.GrandTotal);
				tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, -50}{1, 20}", "Grand Total", strGrandTotal));
				tw.WriteLine(string.Empty);
				tw.WriteLine(string.Empty);
				tw.WriteLine(string.Empty);
				// Counts combined report lines, not source details, so two merged details count as
				// one.
				tw.WriteLine("Total " + transactionOrEntryText + " generated:  " + reportData.TransactionCount.ToString(CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Creates the report.
		/// </summary>
		/// <param name="summary">The summary.</param>
		/// <param name="reportFileName">Name of the report file.</param>
		/// <param name="tranDate">The transaction date.</param>
		/// <param name="useIntacctTerminology">If set to <c>true</c> then uses Intacct terminology in reports.</param>
		public static void CreateReport(JobCostExportSummary summary, string reportFileName, DateTime tranDate, bool useIntacctTerminology = false)
		{
			// A null heading falls back to the default heading, and a null label turns off sort
			// level 2 grouping.
			CreateReport(null, null, summary, reportFileName, tranDate, useIntacctTerminology);
		}

		/// <summary>
		/// Gets the adjusted amount.
		/// </summary>
		/// <param name="details">Details to use to get adjusted amount.</param>
		/// <returns>Adjusted value from the specified details based on taxable setting.</returns>
		private static double GetAdjustedAmount(JobCostExportEstimateDetails details)
		{
			// e.g. an amount of 100 and an additional amount of 7.5 give 107.5.
			return details.Amount + details.AdditionalAmount;
		}

		/// <summary>
		/// Processes the list so it's ready to go for the report.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Duplication", "S1871:Two branches in a conditional structure should not have exactly the same implementation", Justification = "Ignoring for now.")]
		private void ProcessList()
		{
			// Loop through all the details.
			int maxlength = 0;
			// Production units go in first, with an empty sort level 2 value and category and an
			// amount of 0.
			lines = new List<ReportLine>();

			// Production units first.
			foreach (var prodUnit in Summary.ProductionUnitDetails.Where(prodUnit => Math.Abs(prodUnit.ProductionUnit - 0) > double.Epsilon))
			{
				var newLine = new ReportLine(string.Empty, prodUnit.CostCode, string.Empty, prodUnit.ProductionUnit, 0);
				bool foundExisting = false;

				// Combine like information.
				foreach (var line in Lines.Where(reportLine => reportLine == newLine))
				{
					line.Units += newLine.Units;
					line.Amount += newLine.Amount;
					foundExisting = true;
				}

				// Not existing, a new line is created.
				if (!foundExisting)
				{
					Lines.Add(newLine);
				}

				// Keep track of the longest phase for alignment.
				if (prodUnit.CostCode.Length > maxlength)
				{
					maxlength = prodUnit.CostCode.Length;
				}
			}

			// Now for the normal items.
			foreach (JobCostExportEstimateDetails details in Summary.GetFilteredEstimateDetails(Summary.SortLevel2ValuesToInclude, true).Where(details => Math.Abs(GetAdjustedAmount(details) - 0) > double.Epsilon || Math.Abs(details.Unit - 0) > double.Epsilon))
			{
				var newLine = new ReportLine(details.SortLevel2Value, details.CostCode, details.CategoryValue, details.Unit + details.Hours, GetAdjustedAmount(details));
				bool foundExisting = false;

				// Combine like information.
				foreach (var line in Lines.Where(reportLine => reportLine == newLine))
				{
					line.Units += newLine.Units;
					line.Amount += newLine.Amount;
					foundExisting = true;
				}

				// Not existing, a new line is created.
				if (!foundExisting)
				{
					lines.Add(newLine);
				}

				// Keep track of the longest phase for alignment.
				if (details.CostCode.Length > maxlength)
				{
					maxlength = details.CostCode.Length;
				}
			}

			// Now add up all the totals.
			foreach (var line in Lines)
			{
				// Right align the phases.
				if (line.Phase.Length < maxlength)
				{
					// Pads with spaces to the longest cost code, e.g. "D" with a maximum of 6
					// becomes "     D". Lines are merged before this and sorted after it. Spaces
					// sort before other printable characters, so shorter codes come first in the
					// ordinal sort.
					line.Phase = line.Phase.PadLeft(maxlength);
				}

				// GrandTotal and TransactionCount accumulate onto their current values.
				// ProcessList runs once, from the constructor.
				GrandTotal += line.Amount;
				TransactionCount++;
			}

			// Sort the lines.
			lines.Sort();
		}
	}
}
