namespace Sage.JobCostIntegration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Sage.JobCostIntegration.Resources;

    /// <summary>
    /// This class provides a friendly overlay to the data used to build the export transaction
    /// report.
    /// </summary>
    public class ReportData
    {
        /// <summary>
        /// Create a report file based on the specified summary
        /// </summary>
        /// <param name="strHeadingText">The text to use as a heading for this report - will default if empty string specified</param>
        /// <param name="strSortLevel2LabelText">The text to show before the secondary sort grouping</param>
        /// <param name="summary">The summary to create a report</param>
        /// <param name="reportFileName">The file name to save the report</param>
        /// <param name="tranDate">The time this report was generated</param>
        public static void CreateReport(
            string strHeadingText, string strSortLevel2LabelText, JobCostExportSummary summary, string reportFileName, DateTime tranDate)
        {
            // Checked before construction because the constructor processes the summary at once
            // and dereferences it.
            if (summary == null)
            {
                throw new System.ArgumentNullException("summary");
            }

            // Lines are merged, padded and sorted here, before the file is created, so a failure
            // while processing leaves no file behind.
            ReportData data = new ReportData(summary);

            // now export the report
            using (StreamWriter writer = File.CreateText(reportFileName))
            {
                // write the header
                if (!string.IsNullOrEmpty(summary.CompanyName))
                {
                    writer.WriteLine(summary.CompanyName);
                }

                // A null or empty heading falls back to the default text; the short overload
                // always passes null.
                writer.WriteLine(string.IsNullOrEmpty(strHeadingText) ? "\t\t\t Generate JC Transactions" : strHeadingText);

                //
                // Write the estimate name centered for a width of 74 characters
                //
                const int cReportWidth = 74;
                if (!string.IsNullOrEmpty(summary.EstimateName))
                {
                    // Integer halves of the width and the name: a 20-character name gets 37 - 10 =
                    // 27 leading spaces. A name of 74 or more characters gets no padding.
                    int nAvailablePadding = cReportWidth / 2 - summary.EstimateName.Length / 2;
                    if (nAvailablePadding > 0)
                    {
                        string strPadding = new string(' ', nAvailablePadding);
                        writer.WriteLine(strPadding + summary.EstimateName);
                    }
                    else
                    {
                        writer.WriteLine(summary.EstimateName);
                    }
                }

                writer.WriteLine(string.Empty);

                string strJobIdentifierLine = string.Format(CultureInfo.CurrentCulture, "Job number:  {0}", summary.JobIdentifier);
                string strTransactionDateLine = string.Format(CultureInfo.CurrentCulture, "Transaction date:  {0:G}", tranDate);
                // Job text is left-aligned in 30 columns and the date right-aligned in 40, for 70
                // in all. Longer text is not cut, so the line just grows.
                writer.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, -30}{1, 40}", strJobIdentifierLine, strTransactionDateLine));

                bool headerWritten = false;
                string strLastSortLevel2Value = string.Empty;
                string strLastPhase = string.Empty;

                foreach (ReportLine reportLine in data.Lines)
                {
                    // If we are including a second sort level in the report then write the heading now
                    if (!string.IsNullOrEmpty(strSortLevel2LabelText) && reportLine.SortLevel2Value != strLastSortLevel2Value)
                    {
                        writer.WriteLine(string.Empty);
                        writer.WriteLine("======================================================================");
                        writer.WriteLine(strSortLevel2LabelText + reportLine.SortLevel2Value);
                        strLastSortLevel2Value = reportLine.SortLevel2Value;
                        // Clearing the last phase forces the phase heading to print again under
                        // each new group, even if the same phase carries on.
                        strLastPhase = string.Empty;

                        //
                        // This is not the first sort level value - reset the header so that it gets written again
                        //
                        headerWritten = false;
                    }

                    if (!headerWritten)
                    {
                        writer.WriteLine(string.Empty);
                        writer.WriteLine(String.Format(CultureInfo.CurrentCulture, "{0, -30}{1,20}{2,20}", "Phase", "Units", "Amount"));
                        headerWritten = true;
                    }

                    // write the line
                    if (string.Compare(strLastPhase, reportLine.Phase, true, CultureInfo.CurrentCulture) != 0)
                    {
                        writer.WriteLine(string.Empty);
                        writer.WriteLine(reportLine.Phase);
                        strLastPhase = reportLine.Phase;
                    }

                    string units = string.Empty;
                    // Zero units leave the column blank instead of printing 0.00.
                    if (Math.Abs(reportLine.Units) > 0)
                    {
                        units = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00}", reportLine.Units);
                    }

                    string amount = string.Empty;
                    if (Math.Abs(reportLine.Amount) > 0)
                    {
                        // Negative amounts print in parentheses, so -1234.5 shows as (1,234.50).
                        amount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00;(#,0.00)}", reportLine.Amount);
                    }

                    string category = reportLine.Category;
                    if (string.IsNullOrEmpty(category))
                    {
                        // Production unit lines carry an empty category, so they show under this
                        // label.
                        category = "Phase qty";
                    }

                    // A 10-space indent, then category left in 20, units and amount right in 20
                    // each, for 70 columns that line up with the total rule below.
                    writer.WriteLine(
                        string.Format(CultureInfo.CurrentCulture, "{0, 10}{1, -20}{2, 20}{3, 20}", string.Empty, category, units, amount));
                }

                writer.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, 70}", "___________________"));
                string grandTotal = string.Format(CultureInfo.CurrentCulture, "{0:#,0.00;(#,0.00)}", data.GrandTotal);
                // 50 + 20 columns, so the total sits under the amount column.
                writer.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0, -50}{1, 20}", "Grand Total", grandTotal));
                writer.WriteLine(string.Empty);
                writer.WriteLine(string.Empty);
                writer.WriteLine(string.Empty);
                // This counts merged report lines, not the estimate details they came from.
                writer.WriteLine(
                    "Total JC transactions generated:  " + data.TransactionCount.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Create a report file based on the specified summary
        /// </summary>
        /// <param name="summary">The summary to create a report</param>
        /// <param name="reportFileName">The file name to save the report</param>
        /// <param name="tranDate">The time this report was generated</param>
        public static void CreateReport(JobCostExportSummary summary, string reportFileName, DateTime tranDate)
        {
            // A null label turns off the secondary grouping headings.
            CreateReport(null, null, summary, reportFileName, tranDate);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportData"/> class.
        /// </summary>
        /// <param name="summary">The summary.</param>
        public ReportData(JobCostExportSummary summary)
        {
            Summary = summary;
            this.ProcessList();
        }

        /// <summary>
        /// Gets the lines that should appear in the report.
        /// </summary>
        /// <value>The lines.</value>
        public IList<ReportLine> Lines
        {
            get
            {
                return lines;
            }
        }

        /// <summary>
        /// Gets or sets the grand total of the amounts in the report.
        /// </summary>
        /// <value>The grand total.</value>
        public double GrandTotal { get; set; }

        /// <summary>
        /// Gets or sets the transaction count.
        /// </summary>
        /// <value>The transaction count.</value>
        public int TransactionCount { get; set; }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>The summary.</value>
        private JobCostExportSummary Summary { get;  set; }

        #region Private Fields

        private List<ReportLine> lines;

        #endregion

        #region Private Implementation

        private static double GetAdjustedAmount(JobCostExportEstimateDetails details)
        {
            // Amount 100 with AdditionalAmount 15 gives 115.
            return details.Amount + details.AdditionalAmount;
        }

        /// <summary>
        /// Process the lines from the underlying data.
        /// </summary>
        private void ProcessList()
        {
            // This is the longest cost code across both passes. It sets the width all phases are
            // padded to.
            int longestCode = 0;
            lines = new List<ReportLine>();

            // start with the production unit break out
            foreach (JobCostExportProductionUnitDetail prodUnit in Summary.ProductionUnitDetails.Where(
                prodUnit => Math.Abs(prodUnit.ProductionUnit - 0) > double.Epsilon))
            {
                // Only non-zero production units get here. They have no second-level value, no
                // category and a zero amount, so they sort ahead of every line that has a
                // second-level value.
                var newLine = new ReportLine(string.Empty, prodUnit.CostCode, string.Empty, prodUnit.ProductionUnit, 0);
                bool lineFound = false;
                // Equality compares second-level value, phase and category only, so a line with
                // the same key is merged by adding units and amounts. Each new line is a linear
                // scan of the list.
                foreach (ReportLine reportLine in Lines.Where(reportLine => reportLine == newLine))
                {
                    reportLine.Units += newLine.Units;
                    reportLine.Amount += newLine.Amount;
                    lineFound = true;
                }

                if (!lineFound)
                {
                    Lines.Add(newLine);
                }

                if (prodUnit.CostCode.Length > longestCode)
                {
                    longestCode = prodUnit.CostCode.Length;
                }
            }

            // now move on to the estimate details
            foreach (JobCostExportEstimateDetails details in Summary.GetFilteredEstimateDetails(Summary.SortLevel2ValuesToInclude, true).Where(
                details =>
                Math.Abs(GetAdjustedAmount(details) - 0) > double.Epsilon || Math.Abs(details.Unit - 0) > double.Epsilon))
            {
                // Units combine Unit and Hours: Unit 10 with Hours 4 gives 14. A detail with only
                // Hours and no amount was filtered out above.
                var newLine = new ReportLine(
                    details.SortLevel2Value, details.CostCode, details.CategoryValue, details.Unit + details.Hours, GetAdjustedAmount(details));
                bool lineFound = false;
                foreach (ReportLine reportLine in Lines.Where(reportLine => reportLine == newLine))
                {
                    reportLine.Units += newLine.Units;
                    reportLine.Amount += newLine.Amount;
                    lineFound = true;
                }

                if (!lineFound)
                {
                    lines.Add(newLine);
                }

                if (details.CostCode.Length > longestCode)
                {
                    longestCode = details.CostCode.Length;
                }
            }

            // Check each phase for the need for phase padding - then sum the grand total; then sort the lines
            foreach (ReportLine reportLine in Lines)
            {
                // Padding comes after merging, so merge keys use the unpadded codes. Left-padding
                // makes the ordinal sort order codes by length first: with width 4, "  99" sorts
                // before " 100".
                if (reportLine.Phase.Length < longestCode)
                {
                    reportLine.Phase = reportLine.Phase.PadLeft(longestCode);
                }

                // The total and count are taken over merged lines and start from zero, since this
                // runs once per instance.
                GrandTotal += reportLine.Amount;
                TransactionCount++;
            }

            // Must follow padding, because the padded phase is part of the sort key.
            lines.Sort();
        }

        #endregion
    }

    /// <summary>
    /// This class helps to keep the Lines property of ReportData cleaner as it represents a line in the report.
    /// </summary>
    public class ReportLine : IComparable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportLine"/> class.
        /// </summary>
        /// <param name="strSortLevel2Value">The STR sort level2 value.</param>
        /// <param name="phase">The phase.</param>
        /// <param name="category">The category.</param>
        /// <param name="units">The units.</param>
        /// <param name="amount">The amount.</param>
        public ReportLine(string strSortLevel2Value, string phase, string category, double units, double amount)
        {
            SortLevel2Value = strSortLevel2Value;
            Phase = phase;
            Category = category;
            Units = units;
            Amount = amount;
        }

        /// <summary>
        /// Gets or sets the sort level2 value.
        /// </summary>
        /// <value>The sort level2 value.</value>
        public string SortLevel2Value { get; set; }

        /// <summary>
        /// Gets or sets the phase.
        /// </summary>
        /// <value>The phase.</value>
        public string Phase { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        /// <value>The units.</value>
        public double Units { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }

        /// <summary>
        /// Compares the specified left.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static int Compare(ReportLine left, ReportLine right)
        {
            // A null left side sorts first. A null right side falls through to CompareTo, which
            // returns 1.
            if (Object.ReferenceEquals(left, right))
            {
                return 0;
            }

            if (Object.ReferenceEquals(left, null))
            {
                return -1;
            }

            return left.CompareTo(right);
        }

        public static bool operator ==(ReportLine left, ReportLine right)
        {
            // Units and Amount are ignored, so two lines with different totals but the same key
            // are equal.
            return Object.ReferenceEquals(left, null) ? Object.ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(ReportLine left, ReportLine right)
        {
            return !(left == right);
        }

        public static bool operator <(ReportLine left, ReportLine right)
        {
            return Compare(left, right) < 0;
        }

        public static bool operator >(ReportLine left, ReportLine right)
        {
            return Compare(left, right) > 0;
        }

        #region IComparable Members

        /// <summary>
        /// Compare this to the passed obj.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the value parameter.
        /// </returns>
        public int CompareTo(object obj)
        {
            var rightType = obj as ReportLine;
            if (rightType == null)
            {
                return 1; // the objects are different types - arbitrarily decide that this object is greater
            }

            //
            // Compare first on the second sort level with blank first; then phase; then category.
            //
            return SortLevel2Value != rightType.SortLevel2Value
                       ? string.CompareOrdinal(SortLevel2Value, rightType.SortLevel2Value)
                       : Phase != rightType.Phase
                             ? string.CompareOrdinal(Phase, rightType.Phase)
                             : string.CompareOrdinal(Category, rightType.Category);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// True if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var rightObj = obj as ReportLine;
            return rightObj != null && (CompareTo(rightObj) == 0);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The second-level value is left out of the hash, but lines equal by all three keys
            // still share Phase and Category and so hash the same.
            string key = Phase + Category;
            return key.GetHashCode();
        }

        #endregion
    }
}
