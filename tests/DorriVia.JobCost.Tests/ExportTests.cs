/*
 * Tests the job cost text export, the report and the JobCostInfo XML round trip against one
 * summary built by Summary. Each export test writes to a temp file, reads the lines back and
 * deletes the file before asserting, so a failed assertion leaves no file behind.
 */
using System;
using System.IO;
using DorriVia.JobCost;
using Xunit;

public class ExportTests
{
    /// <summary>
    /// The second estimate line has zero units and zero amount. The text export leaves it out: the
    /// totals count one estimate line and the file ends after the one cost line.
    /// </summary>
    private static JobCostExportSummary2 Summary(bool extras)
    {
        // The transaction date appears in the export as MMddyyyy, so 7 March 2024 is written as
        // 03072024.
        var options = new ExportOptions2 { TransactionDate = new DateTime(2024, 3, 7), GenerateExtras = extras };
        var summary = new JobCostExportSummary2(options) { JobIdentifier = "J-1", JobDescription = "Say \"hi\"" };
        summary.ProductionUnitDetails.Add(new JobCostExportProductionUnitDetail { CostCode = "01-100", Description = "Walls", ProductionUnit = 12.5, UnitDescription = "SF" });
        summary.EstimateDetails.Add(new JobCostExportEstimateDetails { CostCode = "01-100", CategoryValue = "L", Unit = 3, UnitDescription = "HR", Amount = 150.256, SortLevelValue = "A", SortLevelDescription = "Area A" });
        summary.EstimateDetails.Add(new JobCostExportEstimateDetails { CostCode = "01-200", Unit = 0, Amount = 0 });
        return summary;
    }

    [Fact]
    public void TextExport_WritesHeaderPhaseAndCostLines()
    {
        var file = Path.GetTempFileName();
        var totals = TextExport.CreateExportFile(file, Summary(false));
        var lines = File.ReadAllLines(file);
        File.Delete(file);

        Assert.Equal("\"*\",\"J-1\",\"Say ''hi''\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",0,\"\"", lines[3]);
        // The production unit 12.5 is written with two decimals as 12.50.
        Assert.Equal("\"P\",\"01-100\",\"Walls\",\"\",03072024,12.50,\"SF\"", lines[4]);
        Assert.StartsWith("\"C\",\"01-100\",\"\",\"L\",", lines[5]);
        // Amounts are rounded to two decimals, so 150.256 is written as 150.26 and 3 units as
        // 3.00.
        Assert.EndsWith(",03072024,3.00,\"HR\",150.26", lines[5]);
        Assert.Equal(6, lines.Length);
        Assert.Equal(1, totals.ProductionUnitLines);
        Assert.Equal(1, totals.EstimateLines);
    }

    [Fact]
    public void TextExport_WithExtras_WritesGroupLineInsteadOfPhases()
    {
        var file = Path.GetTempFileName();
        var totals = TextExport.CreateExportFile(file, Summary(true));
        var lines = File.ReadAllLines(file);
        File.Delete(file);

        // With GenerateExtras an "E" line carrying the sort level value and description takes the
        // place of the "P" lines, and no production-unit lines are counted.
        Assert.Equal("\"E\",\"A\",\"Area A\"", lines[4]);
        Assert.StartsWith("\"C\"", lines[5]);
        Assert.Equal(0, totals.ProductionUnitLines);
    }

    [Fact]
    public void TextExport_EmptyFileName_Throws()
    {
        var e = Assert.Throws<ArgumentException>(() => TextExport.CreateExportFile(string.Empty, Summary(false)));
        Assert.Contains("cannot be empty", e.Message);
    }

    [Fact]
    public void ReportData_CreateReport_CombinesLinesAndTotals()
    {
        var summary = Summary(false);
        // This adds a second line with the same cost code and category. Its 49.744 added to the
        // first line's 150.256 gives the 200.00 the report should show.
        summary.EstimateDetails.Add(new JobCostExportEstimateDetails { CostCode = "01-100", CategoryValue = "L", Unit = 1, Amount = 49.744 });
        var file = Path.GetTempFileName();
        ReportData.CreateReport(summary, file, new DateTime(2024, 3, 7));
        var text = File.ReadAllText(file);
        File.Delete(file);

        Assert.Contains("Job number:  J-1", text);
        Assert.Contains("200.00", text);
        Assert.Contains("Total JC Transactions generated:  2", text);
    }

    [Fact]
    public void ReportData_CreateReport_TakesANullSortLevel2ValueAsEmpty()
    {
        var summary = Summary(false);
        // The report treats a null second sort level as empty and still shows the line's rounded
        // amount.
        summary.EstimateDetails[0].SortLevel2Value = null;
        var file = Path.GetTempFileName();
        ReportData.CreateReport(summary, file, new DateTime(2024, 3, 7));
        var text = File.ReadAllText(file);
        File.Delete(file);

        Assert.Contains("150.26", text);
    }

    [Fact]
    public void JobCostInfo_RoundTripsThroughXml()
    {
        var info = new JobCostInfo { SelectedInterface = Guid.NewGuid(), CompanyDisplayName = "Acme", Labor = "L", Subcontractor = "S", IsProject = true };
        // The copy read back from XML compares equal to the original. The subcontractor code is
        // also checked directly.
        var copy = JobCostInfo.Deserialize(info.Serialize());
        Assert.Equal(info, copy);
        Assert.Equal("S", copy.Subcontractor);
    }
}
