using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DorriVia.JobCost.Resources;
using Sage;

namespace DorriVia.JobCost
{
	/// <summary>
	///   This is NOT a normal JobCost integration. This class is used to generate
	///   a file that can be used to import the data into a JobCost
	///   integration.
	/// </summary>
	public static class TextExport
	{
		#region Public Methods

		/// <summary>
		///   Creates a file with all the summary information.
		/// </summary>
		/// <param name="textFileName"></param>
		/// <param name="summary"></param>
		public static TextTotals CreateExportFile(string textFileName, JobCostExportSummary2 summary)
		{
			// An empty path is rejected here rather than left to fail inside File.CreateText.
			if (string.IsNullOrEmpty(textFileName))
			{
				throw new ArgumentException(Strings.TextExport_CreateExportFile_TextFileEmptyError, "textFileName");
			}

			if (summary == null)
			{
				throw new ArgumentNullException("summary");
			}

			var result = new TextTotals();

			// If we have a transaction date, use that. Otherwise use current date.
			var transactionDate = summary.Options2.TransactionDate ?? DateTime.Now;
			// The invariant format keeps the date as eight digits regardless of the user's
			// culture, for example 03072024.
			var transactionDateText = transactionDate.ToString("MMddyyyy", DateTimeFormatInfo.InvariantInfo);

			// CreateText overwrites an existing file; the using block flushes and closes it even
			// if a write throws.
			using (var outputFile = File.CreateText(textFileName))
			{
				GenerateHeadingLines(summary, outputFile);

				// With extras on, phase lines are not written at all and ProductionUnitLines stays
				// zero; cost lines are grouped by sort level instead.
				if (!summary.Options2.GenerateExtras)
				{
					// Write all production units to detail file.
					foreach (var detail in summary.ProductionUnitDetails.Where(d => Math.Abs(d.ProductionUnit - 0) > double.Epsilon))
					{
						GeneratePhaseLine(detail, result, transactionDateText, outputFile);
					}

					// Write all estimate details to detail fil.e
					foreach (var detail in summary.EstimateDetails.Where(d => Math.Abs(d.Amount - 0) > double.Epsilon || Math.Abs(d.Unit - 0) > double.Epsilon))
					{
						GenerateCostLine(detail, result, transactionDateText, outputFile);
					}
				}
				else
				{
					// Sorted dictionary: First Item is the sort level, second item is the index of the
					// estimate detail object in the original list.
					var allSortInformation = new SortedDictionary<Tuple<string, int>, JobCostExportEstimateDetails>();

					{
						var index = 0;
						foreach (var detail in summary.EstimateDetails.Where(d => Math.Abs(d.Amount - 0) > double.Epsilon || Math.Abs(d.Unit - 0) > double.Epsilon))
						{
							// The running index makes every key unique, so details sharing a sort
							// level keep their original order and Add never throws on a duplicate
							// key.
							allSortInformation.Add(new Tuple<string, int>(detail.SortLevelValue, index++), detail);
						}
					}

					{
						var lastSort = string.Empty;
						foreach (var nextValue in allSortInformation)
						{
							// lastSort starts empty, so the first group gets an "E" line unless
							// its sort level is itself empty; details with an empty sort level
							// therefore get no grouping line.
							if (nextValue.Key.Item1 != lastSort)
							{
								// The grouping line is written before the first cost line of each
								// new sort level, so it always precedes the lines it heads.
								GenerateExtraLine(nextValue.Value, outputFile);
								lastSort = nextValue.Key.Item1;
							}

							GenerateCostLine(nextValue.Value, result, transactionDateText, outputFile);
						}
					}
				}
			}

			return result;
		}

		#endregion

		#region Private Methods

		/// <summary>
		///   Generates the headings that appear at the top of the file.
		///   job cost.  Since this example file uses the EM format, we will write
		///   out all the fields that correspond to that format.
		/// </summary>
		/// <param name="summary"></param>
		/// <param name="outputFile"></param>
		private static void GenerateHeadingLines(JobCostExportSummary2 summary, StreamWriter outputFile)
		{
			outputFile.WriteLine(@"; Estimate to Job Cost Transfer File");
			outputFile.WriteLine(@"; Created:  " + DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo));
			outputFile.WriteLine(@";");

			// We need to write both a "*EM" costing line and a "A00J" job
			// definition.  They are written on a single line.
			string detail = string.Format(CultureInfo.InvariantCulture, "\"*\",\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"\",\"\",\"\",\"\",\"\",{6},\"{7}\"", PrepareForExport(summary.JobIdentifier), PrepareForExport(summary.JobDescription), PrepareForExport(summary.Address), PrepareForExport(summary.City), PrepareForExport(summary.State), summary.PostalCode, Math.Round(summary.JobSize, 2, MidpointRounding.AwayFromZero), PrepareForExport(summary.JobSizeUnits));
			outputFile.WriteLine(detail);
		}

		/// <summary>
		///   Generates a line pertaining to a single JC phase that will be applied to the
		///   job cost.  We will write out a "P" style line as part of this line.
		/// </summary>
		/// <param name="detail"></param>
		/// <param name="totals"></param>
		/// <param name="outputFile"></param>
		/// <param name="trandDate"></param>
		private static void GeneratePhaseLine(JobCostExportProductionUnitDetail detail, TextTotals totals, string trandDate, StreamWriter outputFile)
		{
			++totals.ProductionUnitLines;

			// Write out the phase information first.
			string exportDetail = string.Format(CultureInfo.InvariantCulture, "\"P\",\"{0}\",\"{1}\",\"\",{2},{3:0.00},\"{4}\"", PrepareForExport(detail.CostCode), PrepareForExport(detail.Description), trandDate, detail.ProductionUnit, PrepareForExport(detail.UnitDescription));
			outputFile.WriteLine(exportDetail);
		}

		/// <summary>
		///   Writes the cost details line to the output file.
		/// </summary>
		/// <param name="detail">The information to write to the output line.</param>
		/// <param name="totals">An accumulator for the final count of these lines.</param>
		/// <param name="trandDate">The transaction date.</param>
		/// <param name="outputFile">The output file to write the cost detail lines to.</param>
		private static void GenerateCostLine(JobCostExportEstimateDetails detail, TextTotals totals, string trandDate, StreamWriter outputFile)
		{
			++totals.EstimateLines;
			// The total adds the unrounded amount, so it can differ slightly from the sum of the
			// two-decimal amounts in the file.
			totals.EstimateAmount += detail.Amount;

			// Write out the detail line.
			string exportDetail = string.Format(CultureInfo.InvariantCulture, @"""C"",""{0}"",""{1}"",""{2}"",{3},{4:0.00},""{5}"",{6:0.00}", PrepareForExport(detail.CostCode), string.Empty, PrepareForExport(detail.CategoryValue), trandDate, detail.Unit, PrepareForExport(detail.UnitDescription), detail.Amount);
			outputFile.WriteLine(exportDetail);
		}

		/// <summary>
		///   Outputs the details for the extra line.
		/// </summary>
		/// <param name="detail">The information to write to the output line.</param>
		/// <param name="outputFile">The output file to write the extra line to.</param>
		private static void GenerateExtraLine(JobCostExportEstimateDetails detail, StreamWriter outputFile)
		{
			string exportDetail = string.Format(CultureInfo.InvariantCulture, @"""E"",""{0}"",""{1}""", PrepareForExport(detail.SortLevelValue), PrepareForExport(detail.SortLevelDescription));
			outputFile.WriteLine(exportDetail);
		}

		/// <summary>
		///   Formats the export value prior to writing.
		/// </summary>
		/// <param name="exportValue"></param>
		/// <returns></returns>
		private static string PrepareForExport(string exportValue)
		{
			string result = exportValue;

			// To be safe, replace a double-quoted string.
			result = StringHelper.Replace(result, @"""", "''");

			return result;
		}

		#endregion
	}

	/// <summary>
	///   This object is used to keep track of totals inside the text generation.
	/// </summary>
	public sealed class TextTotals
	{
		#region Public Properties

		/// <summary>
		///   The number of estimate lines generated.
		/// </summary>
		public int EstimateLines { get; set; }

		/// <summary>
		///   The number of lines generated for the production units.
		/// </summary>
		public int ProductionUnitLines { get; set; }

		/// <summary>
		///   The total amount that all estimates were transferred for.
		/// </summary>
		public double EstimateAmount { get; set; }

		#endregion
	}
}
