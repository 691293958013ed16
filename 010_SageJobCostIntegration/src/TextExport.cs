/*
 * Writes an estimate summary as a quoted, comma-separated text file and returns the line counts
 * and total amount. The file starts with comment lines and one star job line. When GenerateExtras
 * is false, the body is P lines for nonzero production units followed by C lines for estimate
 * details. When it is true, the details are regrouped by sort-level value, with an E line before
 * each group. Text fields pass through PrepareForExport, and numbers use the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sage.JobCostIntegration.Resources;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Creates an export in an internal format.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public static class TextExport
    {
        /// <summary>
        /// Creates the export file.
        /// </summary>
        /// <param name="textFileName">The name of the export file.</param>
        /// <param name="summary">The summary to be exported.</param>
        /// <returns>Totals.</returns>
        public static TextTotals CreateExportFile(string textFileName, JobCostExportSummary2 summary)
        {
            // A null or empty file name and a null summary are rejected before the file is opened,
            // so bad arguments leave no file behind.
            if (string.IsNullOrEmpty(textFileName))
            {
                throw new ArgumentException(Strings.TextExport_CreateExportFile_TextFileEmptyError, nameof(textFileName));
            }

            if (summary == null)
            {
                throw new ArgumentNullException(nameof(summary));
            }

            TextTotals returnVal = new TextTotals();
            // Options2 is never null on this summary type, so it is read without a check. Without
            // a TransactionDate the current local time is used, written as eight digits in month,
            // day, year order.
            DateTime tranDate    = summary.Options2.TransactionDate ?? DateTime.Now;
            string tranDateText  = tranDate.ToString("MMddyyyy", DateTimeFormatInfo.InvariantInfo);

            // CreateText creates or overwrites the file. Errors propagate to the caller, and the
            // using block still closes the file.
            using (StreamWriter outputFile = File.CreateText(textFileName))
            {
	            GenerateHeadingLines(summary, outputFile);

	            if (summary.Options2.GenerateExtras == false)
	            {
		            foreach (JobCostExportProductionUnitDetail detail in
			            from d in summary.ProductionUnitDetails where Math.Abs(d.ProductionUnit - 0.0) > double.Epsilon select d)
		            {
			            GeneratePhaseLine(detail, returnVal, tranDateText, outputFile);
		            }

		            // A detail is written when either its amount or its unit is nonzero; only
		            // details where both are zero are dropped.
		            foreach (JobCostExportEstimateDetails detail in from d in summary.EstimateDetails
			            where Math.Abs(d.Amount - 0.0) > double.Epsilon || Math.Abs(d.Unit - 0.0) > double.Epsilon
			            select d)
		            {
			            GenerateCostLine(detail, returnVal, tranDateText, outputFile);
		            }
	            }
                // group by leaf level of chosen sort level (Sort Level value as primary key)
                // leave the details in the order that they are in (only the leaf-level will be different between the lines)
                else
                {
                    // Each key pairs the sort-level value with a running counter. The dictionary
                    // sorts by value first and then by counter, so details keep their original
                    // order within a group and keys never collide. For example, values B, A, B at
                    // counters 0, 1, 2 are visited as (A,1), (B,0), (B,2), which gives E A, C, E
                    // B, C, C.
                    var estimateDetailsWithSortLevel = new SortedDictionary<Tuple<string, int>, JobCostExportEstimateDetails>();
                    // Collate the estimate details
                    int sortDetail = 0;
                    foreach (var detail in
                        from d in summary.EstimateDetails
                        where Math.Abs(d.Amount - 0.0) > double.Epsilon || Math.Abs(d.Unit - 0.0) > double.Epsilon
                        select d)
                    {
                        estimateDetailsWithSortLevel.Add(new Tuple<string, int>(detail.SortLevelValue, sortDetail++), detail);
                    }

                    // Generate the extras and the cost lines
                    string lastSortLevelValue = string.Empty;
                    foreach (var detailLine in estimateDetailsWithSortLevel)
                    {
                        // An E line is written whenever the value differs from the previous one.
                        // Because lastSortLevelValue starts empty, a first group whose value is
                        // empty gets no E line.
                        if(detailLine.Key.Item1 != lastSortLevelValue)
                        {
                            GenerateExtraLine(detailLine.Value, outputFile);
                            lastSortLevelValue = detailLine.Key.Item1;
                        }
                        GenerateCostLine(detailLine.Value, returnVal, tranDateText, outputFile);
                    }
                }
            }

            return returnVal;
        }

        private static void GenerateHeadingLines(JobCostExportSummary2 summary, TextWriter outputFile)
        {
            outputFile.WriteLine("; Estimate to Job Cost Transfer File");
            outputFile.WriteLine("; Created:  " + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo));
            outputFile.WriteLine(";");
            // This line uses the invariant culture, like the P and C lines, so JobSize is written
            // with a period.
            string jobDescriptionLine = string.Format(CultureInfo.InvariantCulture,
                "\"*\",\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"\",\"\",\"\",\"\",\"\",{6},\"{7}\"",
                PrepareForExport(summary.JobIdentifier), PrepareForExport(summary.JobDescription),
                PrepareForExport(summary.Address), PrepareForExport(summary.City),
                PrepareForExport(summary.State), summary.PostalCode,
                summary.JobSize, PrepareForExport(summary.JobSizeUnits));
            outputFile.WriteLine(jobDescriptionLine);
        }

        private static void GeneratePhaseLine(JobCostExportProductionUnitDetail detail, TextTotals totals,
            string trandDate, TextWriter outputFile)
        {
            totals.ProductionUnitLines++;
            string phaseLine = string.Format(CultureInfo.InvariantCulture, "\"P\",\"{0}\",\"{1}\",\"\",{2},{3:0.00},\"{4}\"",
                PrepareForExport(detail.CostCode), PrepareForExport(detail.Description), trandDate, detail.ProductionUnit,
                PrepareForExport(detail.UnitDescription));
            outputFile.WriteLine(phaseLine);
        }

        private static void GenerateCostLine(JobCostExportEstimateDetails detail, TextTotals totals,
            string trandDate, TextWriter outputFile)
        {
            // Only C lines add to EstimateLines and EstimateAmount; E lines are not counted. Unit
            // and Amount are formatted with two decimals, so 2.5 is written as 2.50.
            totals.EstimateLines++;
            totals.EstimateAmount += detail.Amount;
            string details = string.Format(CultureInfo.InvariantCulture, "\"C\",\"{0}\",\"\",\"{1}\",{2},{3:0.00},\"{4}\",{5:0.00}",
                PrepareForExport(detail.CostCode), PrepareForExport(detail.CategoryValue), trandDate,
                detail.Unit, PrepareForExport(detail.UnitDescription), detail.Amount);
            outputFile.WriteLine(details);
        }

        private static void GenerateExtraLine(JobCostExportEstimateDetails detail, TextWriter outputFile)
        {
            string extra = string.Format(CultureInfo.InvariantCulture, "\"E\",\"{0}\",\"{1}\"",
                PrepareForExport(detail.SortLevelValue), PrepareForExport(detail.SortLevelDescription));
            outputFile.WriteLine(extra);
        }

        private static string PrepareForExport(string exportValue)
        {
            // Each double quote becomes two single quotes so a value cannot end its quoted field
            // early; for example, 12" pipe is written as 12'' pipe.
            return exportValue.Replace("\"", "''");
        }
    }
}
